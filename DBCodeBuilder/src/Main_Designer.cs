/*
 * Runs the main designer form. The user drags tables and views from the object selector onto an
 * NShape diagram, and the form then loads their database metadata, draws them with relationship
 * lines and labels through GraphicHelper, builds domain and mapping code with the generator chosen
 * in the session settings, and writes that code to disk. The list tables is the one model of what
 * is on the board; it is shared by reference with the object selector, and each entity shape's Tag
 * holds its table's Name, which handlers use with Single to find the model. Diagram edits come
 * back through repository and selection events, which update placement, class names and the code
 * preview. Load must run before any other handler, because it builds GraphicHelper and the first
 * board.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using BrightIdeasSoftware;
using Dataweb.NShape.SoftwareArchitectureShapes;
using Dataweb.NShape.Advanced;
using Dataweb.NShape.Controllers;
using Dataweb.NShape.GeneralShapes;
using Dataweb.NShape;
using FenraLin.Data;
using DBCodeBuilder.CodeGeneration.Domain;
using DBCodeBuilder.Core;
using DBCodeBuilder.Core.Interfaces;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Factories;
using DBCodeBuilder.Core.Classes;
using DBCodeBuilder.Core.Models;

#endregion

namespace DBCodeBuilder
{
	/// <summary>
	/// Definisce il form che contiene il designer
	/// </summary>
	public partial class Main_Designer : Form
	{
		#region Constants
		/// <summary>
		/// A loaded configuration is accepted only when its Version string matches this value
		/// exactly, and every saved configuration is stamped with it.
		/// </summary>
		private const string ExpectedConfigVersion = "2.0";
		#endregion

		#region Properties
		/// <summary>
		/// Generated code for tables and views
		/// </summary>
		private string TablesCode {get; set;}
		/// <summary>
		/// Generated code for stored procedures
		/// </summary>
		private string ProceduresCode {get; set;}
		/// <summary>
		/// Log message for generation code
		/// </summary>
		private string CodeGenLog {get; set;}
		/// <summary>
		/// Last Viewed Configuration
		/// </summary>
		private string LastLoadedConfig {get; set;}		
		#endregion

		#region Fields
		/// <summary>
		/// Lets the code-generation warning box appear only once. GenerateTablesCode sets this to
		/// false after showing the box, and only RefreshAll sets it back to true, so warnings from
		/// later regenerations stay silent until the next refresh.
		/// </summary>
		private bool showCodeGenErrors = true;
		/// <summary>
		/// Created in Load with a 6000 by 6000 size and handed to GraphicHelper, which draws on it.
		/// </summary>
		private Diagram diagramTab = null;
		/// <summary>
		/// The models currently on the board, in drop order. InitBoard gives this same instance to
		/// objectSelector, so other code changes it in place (Clear, AddRange, Remove) rather than
		/// replacing it; otherwise the selector would keep a stale list.
		/// </summary>
		private List<TableModel> tables;
		// A GraphicHelper instance handles all NShape drawing tasks
		private GraphicHelper GraphicHelper;
		#endregion

		#region Methods

		/// <summary>
		/// Builds only the controls. The NShape project, the styles and the board are set up later
		/// in Load, so GraphicHelper is still null at this point.
		/// </summary>
		public Main_Designer()		{
			// init components
			InitializeComponent();
			// init local variables
			// nothing to be done
			// tweeks
			splDesignerToolbox.Panel2Collapsed = true;
			//folder config
			saveConfigFileDialog.InitialDirectory = SessionInfo.ConfigDirPath;
			openConfigFileDialog.InitialDirectory = SessionInfo.ConfigDirPath;
			// The syntax file path is relative, so it is resolved against the process working
			// directory.
			syntaxDocument.SyntaxFile = "SyntaxFiles\\CSharp.syn";
		}

		/// <summary>
		/// Recupera tutti i metadati delle tabelle
		/// </summary>
		private void RefreshTablesMetadata()
		{
			// Only models without metadata are fetched. After a drop this picks up just the
			// newcomers; RefreshAll first sets every MetaData to null so that all models are
			// reloaded.
			List<TableModel> noMetadataList = tables.Where(table => table.MetaData == null).ToList();
			// Fetches run in parallel, at most one per processor. Each task writes only its own
			// model's MetaData, and ForEach returns only after every fetch has finished.
			Parallel.ForEach(noMetadataList,new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount}, (table) => 
            {
				// Anything that is not a Table is read with GetView. The name passed in both cases
				// is Owner and Name joined by a dot.
				if (table.ObjectType == DbObjectType.Table)
					table.MetaData = DbMetadata.GetTable(table.Owner+"."+table.Name, "app", true, true, true, false, true);
				else
					table.MetaData = DbMetadata.GetView(table.Owner+"."+table.Name, "app");
            });
		}
		/// <summary>
		/// Recupera tutti i metadati della tabella
		/// </summary>
		private void RefreshTableMetadata(TableModel table)
		{
			// Does the same fetch as RefreshTablesMetadata for a single model, synchronously.
			// Unlike that method, it reloads even when MetaData is already set.
			if (table.ObjectType == DbObjectType.Table)
				table.MetaData = DbMetadata.GetTable(table.Owner + "." + table.Name, "app", true, true, true, false, true);
			else
				table.MetaData = DbMetadata.GetView(table.Owner + "." + table.Name, "app");
		}

		private void Main_Designer_Load(object sender, EventArgs e)
    {
      // The order here matters: the libraries are loaded before the project is created and before
      // shape types are looked up by name, and InitBoard runs last because it calls GraphicHelper.
      WriteConfigLabel();

      // The shape types "Entity", "RectangularLine" and "Label" requested below come from these
      // two libraries.
      project.AddLibraryByName("Dataweb.NShape.GeneralShapes", false);
      project.AddLibraryByName("Dataweb.NShape.SoftwareArchitectureShapes", false);
      // Create an empty project
      project.Name = "DesigningProject";
      project.Create();
      // Create a tool set
      toolBoxAdapter.ToolSetController.Clear();
      // The toolbox holds only the selection tool, so shapes reach the diagram only by being
      // dropped from the selector.
      toolBoxAdapter.ToolSetController.AddTool(new SelectionTool(), true);
      toolBoxAdapter.ToolSetController.SelectedTool = toolBoxAdapter.ToolSetController.DefaultTool;

			// Configure DBDiagram
			diagramTab = new Diagram("Diagramma Tabelle") { Width = 6000, Height = 6000 };
			diagramTab.BackgroundGradientColor = Color.WhiteSmoke;


			// Create some default styles for shapes
			// Color styles for TableShape
			ColorStyle tableBaseStyle = new ColorStyle("colorStyleTableBase", Color.CornflowerBlue);
			ColorStyle tableGradientStyle = new ColorStyle("colorStyleTableGradient", Color.LightSkyBlue);
			
			ColorStyle viewBaseStyle = new ColorStyle("colorStyleViewBase", Color.SeaGreen);
			ColorStyle viewGradientStyle = new ColorStyle("colorStyleViewGradient", Color.LightGreen);

			// Each gradient fill combines a base color style with a gradient color style: blue for
			// tables, green for views.
			FillStyle fillStyleTable = new FillStyle("fillStyleTable", tableBaseStyle, tableGradientStyle);
			fillStyleTable.FillMode = FillMode.Gradient;

			FillStyle fillStyleView = new FillStyle("fillStyleView", viewBaseStyle, viewGradientStyle);
			fillStyleView.FillMode = FillMode.Gradient;

			// Styles for labels and relationshipLine
			ColorStyle colorStyleBlack = new ColorStyle("colorStyleBlack", Color.Black);
			ColorStyle colorStyleDarkRed = new ColorStyle("colorStyleDarkRed", Color.DarkRed);

			// Black styles serve as the normal variants, and the dark red styles are the variants
			// named NotGen. GraphicHelper chooses between them, not this form.
			CharacterStyle labelStyle = new CharacterStyle("LabelStyle", 16, colorStyleBlack);
			CharacterStyle labelStyleNotGen = new CharacterStyle("LabelStyleNotGen", 16, colorStyleDarkRed);			

			LineStyle lineStyleRelGen = new LineStyle("RelGenerated",2, colorStyleBlack);
			LineStyle lineStyleRelNotGen = new LineStyle("RelNotGenerated", 2, colorStyleDarkRed);

			// Every style created above is registered. The color styles are added before the fill,
			// character and line styles that refer to them.
			AddStyle(tableBaseStyle);
			AddStyle(tableGradientStyle);
			
			AddStyle(viewBaseStyle);
			AddStyle(viewGradientStyle);

			AddStyle(fillStyleTable);
			AddStyle(fillStyleView);

			AddStyle(colorStyleBlack);
			AddStyle(colorStyleDarkRed);

			AddStyle(labelStyle);
			AddStyle(labelStyleNotGen);


			AddStyle(lineStyleRelGen);
			AddStyle(lineStyleRelNotGen);


			// From here on, GraphicHelper does all the drawing, using the repository, project,
			// diagram and display it receives here.
			GraphicHelper = new GraphicHelper(cachedRepository,project,diagramTab,dspTables);
			// Definisco le shape utilizzare come template
			GraphicHelper.SetDefaultShapes(
				project.ShapeTypes["Entity"],
				project.ShapeTypes["RectangularLine"],
				project.ShapeTypes["Label"]);
			// Preparo la board
			InitBoard();

		}
		/// <summary>
		/// Aggiunge uno style al progetto
		/// </summary>
		private void AddStyle(IStyle style)
		{ 
			// Adds the style to the project design and also inserts it into the repository, so it
			// is stored with the design.
			project.Design.AddStyle(style);
			project.Repository.Insert(project.Design, style);
		}

		#region Events handling

    private void displayer_DragEnter(object sender, DragEventArgs e) {
      // Any drag over the display is accepted as a move, whatever data it carries. DispatchAndDraw
      // then casts that data to an ObjectListView data object.
      e.Effect = DragDropEffects.Move;
    }
    private void displayer_DragDrop(object sender, DragEventArgs e)	{ 
			DispatchAndDraw(e);
	}

		private void dspTables_ShapesRemoved(object sender, DiagramPresenterShapesEventArgs e)
		{
			// Only shapes whose exact type is EntitySymbol count as tables; lines and labels
			// removed at the same time are skipped here.
			List<EntitySymbol> removedEnts = e.Shapes.Where(shape => shape.GetType() == typeof(EntitySymbol)).Cast<EntitySymbol>().ToList();
			foreach (EntitySymbol tab in removedEnts)
			{
				// The Tag holds the table Name. Single throws if no model, or more than one model,
				// has that name.
				TableModel table = tables.Single(t => t.Name == (string)tab.Tag);
				table.ShapePlacementInfo = null;
				tables.Remove(table);
			}
			// Once the models are gone, the lines and labels attached to the removed entities are
			// removed, and the selector is refreshed against the shorter list.
			GraphicHelper.RemoveLinkedShapes(removedEnts);
			objectSelector.RefreshObjects();
		}

		private void splBtnSalva_Click(object sender, EventArgs e)
		{
			// The split button and the "Tutto" menu item do the same thing: both save domain and
			// mapping code.
			Save( true, true);
		}

		private void tuttoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Save( true, true);
		}

		private void domainToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Save( true, false);
		}

		private void mappingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Save( false, true);
		}

		private void sPToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Passes false for both flags, so Save writes no per-table or aggregate code file. In
			// Overwrite mode it still empties an existing AllCode.cs.
			Save( false, false);
		}

		

		private void btnSplit_CheckedChanged(object sender, EventArgs e)
		{
			// When checked, the code and mapping tabs appear below the diagram; when unchecked,
			// that pane collapses.
			splDesignerToolbox.Panel2Collapsed = !btnSplit.Checked;
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			RefreshAll();
		}

		private void btnOpenSaveFolder_Click(object sender, EventArgs e)
		{
			// Opens the save folder through the shell. Save creates the folder if it does not
			// exist.
			System.Diagnostics.Process.Start(SessionInfo.Instance.SaveFolder);
		}

		private void nuovoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Asks for confirmation only if a configuration has been loaded in this session;
			// otherwise the board is cleared at once.
			if (!string.IsNullOrEmpty(LastLoadedConfig))
			{
				if (MessageBox.Show("Are you sure you want to start anew discarding the changes to the loaded configuration?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
					return;
			}
			InitBoard();
			objectSelector.Reset();
		}

		private void versioneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DBCodeBuilder.UI.Info formInfo = new DBCodeBuilder.UI.Info();
			formInfo.ShowDialog();
		}

		private void salvaConfigurazioneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Suggests the file name of the last loaded configuration, or "Config.config" if none
			// has been loaded.
			saveConfigFileDialog.FileName = string.IsNullOrEmpty(LastLoadedConfig) ? "Config.config" : LastLoadedConfig;
			if (saveConfigFileDialog.ShowDialog() != DialogResult.OK)
				return;

			// Saves the live tables list, including its placement and user mappings, together with
			// both namespaces and the selector's owner and object type.
			ConfigSetup config = new ConfigSetup
			{
				MappingNamespace = this.txtMappingNamespace.Text,
				ModelNamespace = this.txtDomainNamespace.Text,
				tables = tables,
				Owner = objectSelector.SelectedOwner,
				SelectedObjectType = objectSelector.SelectedObjectType,
				Version = ExpectedConfigVersion
			};
			config.Save(saveConfigFileDialog.FileName);
      MessageBox.Show("Configuration save succesfull.", "Configuration saved", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		
		private void caricaConfigurazioneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (openConfigFileDialog.ShowDialog() != DialogResult.OK)
				return;
			// The wait cursor is set back to the default on every exit path below.
			this.Cursor = Cursors.WaitCursor;
			ConfigSetup config = ConfigSetup.LoadConfig(openConfigFileDialog.FileName);
			// A file with any other version is refused before anything changes, so the board stays
			// as it was.
			if (config.Version != ExpectedConfigVersion)
			{
				MessageBox.Show("Not supported configuration version", "Error loading configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Cursor = this.DefaultCursor;
				return;
			}
			LastLoadedConfig = openConfigFileDialog.SafeFileName;
			// Cleared and refilled in place rather than replaced, so objectSelector still sees the
			// same list.
			tables.Clear();
			tables.AddRange(config.tables);
			List<string> existingObj;
			// On failure the selector has been reset and the tables list already replaced by the
			// loaded one, so the board is emptied to match them.
			if(!objectSelector.LoadByConfig(config, out existingObj) )
			{
				InitBoard();
				this.Cursor = this.DefaultCursor;
				return;
			}
			// LoadByConfig reports objects whose state has changed. They are listed in a warning,
			// but loading carries on.
			if(existingObj.Count>0)
			{
				// For two names A and B the result is A, newline, B, newline, using
				// Environment.NewLine.
				string existingObjMessage = existingObj.Aggregate("", (current, ex) => current + (ex + Environment.NewLine));
				MessageBox.Show("The state of some of the loaded objects have been changed:\n"+existingObjMessage, "Objects changed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// Set namespaces
			this.txtDomainNamespace.Text = config.ModelNamespace;
			this.txtMappingNamespace.Text = config.MappingNamespace;
			//Draw Models
			RefreshAll();
			this.Cursor = this.DefaultCursor;
		}

		private void configurazioneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DBCodeBuilder.UI.Config formSettings = new DBCodeBuilder.UI.Config();
			formSettings.ShowDialog();
			// The options dialog may change the ORM generator, so the label is rewritten after the
			// dialog closes. Existing code is regenerated only on the next refresh or edit.
			WriteConfigLabel();
		}

		private void esciToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(LastLoadedConfig))
				if (MessageBox.Show("Are you sure you want to exit discarding the changes to the loaded configuration?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
					return;
			this.Close();
		}

		private void objectSelector_OnSchemaChanged(object sender, EventArgs e)
		{
			// Changing the schema in the selector empties the board, the namespaces and the
			// preview.
			InitBoard();
		}

		/// <summary>
		/// Reagire all'evento di Update di una o più shpe per regolare le tabelle
		/// </summary>
		private void cachedRepository_ShapesUpdated(object sender, RepositoryShapesEventArgs e)
		{
			// Only entity shapes matter here; an update that touches only lines or labels stops at
			// the next check.
			List<EntitySymbol> updatedEnts = GraphicHelper.GetOnlyEntities(e.Shapes.ToList());
			
			if (updatedEnts.Count == 0)
				return;

			// When several entities change at once, such as in a group move, only their new
			// positions and sizes are recorded. Names and relationship labels are left alone.
			if (updatedEnts.Count > 1)
			{
				for (int i = 0; i < updatedEnts.Count; i++)
				{
					TableModel table = tables.Single(t => t.Name == (string)updatedEnts[i].Tag);
					// This assumes ShapePlacementInfo is not null for every entity on the diagram.
					table.ShapePlacementInfo.Location = new Point(updatedEnts[i].X, updatedEnts[i].Y);
					table.ShapePlacementInfo.Size = new Size(updatedEnts[i].Width, updatedEnts[i].Height);
				}
				return;
			}


			EntitySymbol element = updatedEnts[0];
			// The text shown on the shape is read as the class name and compared with the table
			// name further down.
			string previousDomainObjectName = element.Text;

			TableModel updatedTable = tables.Single(t => t.Name == (string)element.Tag);
			updatedTable.ShapePlacementInfo.Location = new Point(element.X, element.Y);
			updatedTable.ShapePlacementInfo.Size = new Size(element.Width, element.Height);


			if (updatedEnts.Count == 1)
			{
				// Relabels every relationship in which this table is either the origin or the
				// referenced table, after the table has moved.
				List<DbRelationship> refs = tables.SelectMany(t => t.References).Where(t => t.OriginalTable == (string)element.Tag || t.RefTable == (string)element.Tag).ToList();
				GraphicHelper.UpdateRelationshipLabels(refs, tables);
			}

			// If the shape text equals the table name, nothing more happens. Otherwise the text
			// becomes the user class name and the code is rebuilt; for example, a table ORDERS
			// whose shape shows "Order" gets ClassName "Order".
			if (updatedTable.Name == previousDomainObjectName)
				return;

			updatedTable.UserMapping.ClassName = previousDomainObjectName;
			RefreshCode();
		}

		private void map_Props1_OnSave(object sender, EventArgs e)
		{
			// The sender is the edited model object, not the control. A TableModel redraws its
			// shape, a DbRelationship redraws its label and line, and the code is regenerated in
			// either case.
			if (sender.GetType() == typeof(TableModel))
			{
				TableModel table = (TableModel)sender;
				GraphicHelper.UpdateTableShape(table);
			}

			if (sender.GetType() == typeof(DbRelationship))
			{
				DbRelationship rel = (DbRelationship)sender;
				GraphicHelper.UpdateRelationshipLabel(rel, tables);
				GraphicHelper.UpdateRelationshipLine(rel);
			}
			RefreshCode();
		}

		private void dspTables_ShapesSelected(object sender, EventArgs e)
		{
			// In a mixed multi-selection, non-entity shapes are dropped so that only tables stay
			// selected. A multi-selection made only of tables is left unchanged and the handler
			// stops.
			if (dspTables.SelectedShapes.Count > 1)
			{
				//se sono selezionate più tabelle, deseleziono le altre shape non tabelle
				var onlyEnts = GraphicHelper.GetOnlyEntities(dspTables.SelectedShapes.ToList());
				if (onlyEnts.Count == dspTables.SelectedShapes.Count)
					return;
				dspTables.UnselectAll();
				dspTables.SelectShapes(onlyEnts, true);
			}

			// An empty selection hides the property editor and brings back the full code preview.
			if(dspTables.SelectedShapes.Count == 0)
			{
				map_Props1.Visible = false;
				RefreshCode();
			}
			else
			{
				Shape element = dspTables.SelectedShapes.ElementAt(0);

				// Ctrl plus a table also selects its linked shapes. The handler is detached
				// meanwhile so that this selection does not re-enter the method.
				if (element.GetType() == typeof(EntitySymbol) && Control.ModifierKeys == Keys.Control)
				{
					List<Shape> linkedShapes = GraphicHelper.GetLinkedShapes((EntitySymbol)element);

					dspTables.ShapesSelected -= dspTables_ShapesSelected;
					dspTables.SelectShapes(linkedShapes, true);
					dspTables.ShapesSelected += dspTables_ShapesSelected;
				}

				if (element.GetType() == typeof(EntitySymbol))
				{
					// The first selected table is loaded into the property editor, and the preview
					// switches to that table's code alone.
					TableModel model = tables.Single(t => t.Name == (string)dspTables.SelectedShapes.ElementAt(0).Tag);
					map_Props1.Init(model);
					ShowCodeFor(model);
				}
				else if (element.GetType() == typeof(RectangularLine))
				{
					RectangularLine relLine = (RectangularLine)element;
					DbRelationship rel = GraphicHelper.GetDBRelByRelationshipLine(relLine,tables);
					map_Props1.Init(rel);
				}
				else if (element.GetType() == typeof(Dataweb.NShape.GeneralShapes.Label))
				{
					// Selecting a label redirects the selection to its relationship line. A label
					// that belongs to no relationship is simply unselected.
					Shape relLine = GraphicHelper.GetRelationshipByLabel((Dataweb.NShape.GeneralShapes.Label)element);
					if(relLine==null)
                    {
						this.dspTables.UnselectShape(element);
						return;
                    }
					dspTables.ShapesSelected -= dspTables_ShapesSelected;
					dspTables.SelectShape(relLine, true);
					dspTables.ShapesSelected += dspTables_ShapesSelected;
					DbRelationship rel = GraphicHelper.GetDBRelByRelationshipLine((RectangularLine)relLine, tables);
					map_Props1.Init(rel);
				}
			}
		}

		private void sel_OnSelected(object sender, EventArgs e)
		{
			objectSelector.SelectObjectsByName((List<string>)sender);
		}

		private void Main_Designer_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so these shortcuts work whichever control has focus. F4 and F7
			// switch tabs, Ctrl+S and Ctrl+O save and load a configuration, and Ctrl+Shift+L opens
			// the layouter.
			if (e.KeyCode == Keys.F4)
				this.tbcToolbox.SelectTab(tabMapProp);
			if (e.KeyCode == Keys.F7)
				this.tbcToolbox.SelectTab(tabCode);
			if (e.KeyCode == Keys.S && Control.ModifierKeys == Keys.Control)
				salvaConfigurazioneToolStripMenuItem_Click(this, null);
			if (e.KeyCode == Keys.O && Control.ModifierKeys == Keys.Control)
				caricaConfigurazioneToolStripMenuItem_Click(this, null);
			if (e.KeyCode == Keys.L && Control.ModifierKeys == (Keys.Shift | Keys.Control))
				GraphicHelper.PopupLayouter(this);
		}

		private void dspTables_KeyDown(object sender, KeyEventArgs e)
		{
			//Disattiva l'undo dal diagram
			if (e.KeyCode == Keys.Z && e.Modifiers == Keys.Control)
				e.Handled = true;
		}
		#endregion
		/// <summary>
		/// Genera il calss della tabella
		/// </summary>
		private void GenerateTablesCode()
		{
			// The generator is taken from the current session settings, so a changed ORM choice
			// applies from the next generation onward.
			IMappingGenerator mapper = MapGeneratorFactory.GetMapGenerator(SessionInfo.Instance.OrmCodeGeneration);
			// ModelContainer is given the board list before any model is generated.
			ModelContainer.DrawingTableModels = tables;
			TablesCode = "//**************************************TABLES/VIEWS**************************************\n\n\n";
			// Each model's code, mapping and class name are stored on the model for saving and for
			// the per-table preview. The code is also appended to TablesCode under an Owner.Name
			// header.
			foreach (TableModel table in tables)
			{
				TablesCode += $"//***{table.Owner}.{table.Name}***\n";
				mapper.Generate(table, SessionInfo.Instance.MapGenSettings);
				TablesCode += mapper.Code  + "\n" + mapper.CodeMapping + "\n\n";
				table.GeneratedClass = mapper.Code;
				table.GeneratedMapping = mapper.CodeMapping;
				table.GeneratedClassName = mapper.GeneratedClassName;
				// Messages from all tables are collected so that a single box can show them
				// together.
				CodeGenLog += (mapper.LogMessage);
			}
			if (!string.IsNullOrEmpty(CodeGenLog) && showCodeGenErrors)
			{
				MessageBox.Show(CodeGenLog, "One or more errors occured during code generation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				showCodeGenErrors = false;
			}
			// The log is cleared whether or not it was shown.
			CodeGenLog = string.Empty;
		}
		/// <summary>
		/// Gestisce il drop e ridisegna tutto il board
		/// </summary>
		private void DispatchAndDraw(DragEventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// The drop data must be an ObjectListView data object. Its model objects are split
			// into tables and views, and every dropped object is removed from the selector.
			List<IDbObjectModel> selectedObjects = ((OLVDataObject)e.Data).ModelObjects.Cast<IDbObjectModel>().ToList();
			Utility.DispatchObjects(((OLVDataObject)e.Data).ModelObjects.Cast<IDbObjectModel>().ToList(), out List<IDbObjectModel> tabs, out List<IDbObjectModel> views); // Table, View
			objectSelector.RemoveObjects(selectedObjects);
			// Evaluated before the views are merged into tabs below.
			var hasToDraw = tabs.Count > 0 || views.Count > 0;
			if (tabs.Count > 0)
				tables.AddRange(tabs.Cast<TableModel>());
			if (views.Count > 0)
			{
				// Views are drawn through their table representation, which is added both to the
				// board list and to the list of objects to draw.
				List<TableModel> viewsTables = views.Select(t => ((ViewModel)t).TableRepresentation).ToList();
				tables.AddRange(viewsTables);
				tabs.AddRange(viewsTables);
			}
			// The code is cleared first, so a drop with nothing to draw leaves an empty preview;
			// drawing regenerates it.
			TablesCode = ProceduresCode = string.Empty;
			Point pointInDiagram=GetDropPoint(e);
			if (hasToDraw)
				TableDrawing(tabs,pointInDiagram);
			// TrimEnd removes every trailing CR and LF character, not just one newline.
			this.syntaxDocument.Text = (TablesCode + ProceduresCode).TrimEnd(Environment.NewLine.ToCharArray());
			this.Cursor = this.DefaultCursor;
		}
		/// <summary>
		/// Evalua la casistica e regola il disegno delle tabelle
		/// </summary>
		/// <param name="tabs">Delle tabelle e/o viste appena disegnate</param>
		/// <param name="dropPoint">Il punto in cui l'utente rilascia le tabelle/viste</param>
		private void TableDrawing(List<IDbObjectModel> tabs, Point dropPoint)
		{
			// The dropped models are already in this.tables, so equal counts mean the board was
			// empty before the drop. Example: with 3 tables on the board and 2 dropped, the counts
			// are 5 and 2, so the result is false.
			bool boardWasEmpty = this.tables.Count == tabs.Count;
			if (tabs.Count == 1)
			{
				// A single table is placed at the drop point only when GraphicHelper reports the
				// table diagram as already in the repository. Otherwise null coordinates leave the
				// placement to GraphicHelper.
				bool userPlaced= GraphicHelper.TableDiagramInRepository;
				TableModel relTableOne = (TableModel)tabs.ElementAt(0);
				RefreshTableMetadata(relTableOne);
				GraphicHelper.DrawTable(relTableOne, userPlaced ? dropPoint.X : (int?)null, userPlaced ? dropPoint.Y : (int?)null, userPlaced);
				if (relTableOne.ObjectType == DbObjectType.Table)//aggiorna le relationships solo se è una tabella
					GraphicHelper.UpdateTableRelationships(tables);
				GraphicHelper.AssignTableDiagram(tables.Count == 1);
				GenerateTablesCode();
			}
			else
			{
				// Dropping several objects triggers a full redraw: the drawspace is cleared,
				// missing metadata is fetched and every table is drawn. The automatic layout runs
				// only when the board was empty; otherwise tables are drawn at the drop point.
				GraphicHelper.CleanTableDrawspace();
				RefreshTablesMetadata();
				// DISEGNO LE TABELLE TUTTE INSIEME
				if (this.tables.Count == tabs.Count)
					DrawTables(null, null, true);
				else
					DrawTables(dropPoint.X, dropPoint.Y);
				GenerateTablesCode();
			}
			GraphicHelper.AssignTableRepositoryIfNecessary();
			//aggiorna le label delle relazioni se c'è un cambiamento di nomi di tabelle
			if(boardWasEmpty)
				GraphicHelper.UpdateRelationshipLabels(tables.SelectMany(t => t.References).ToList(), tables);
		}
		/// <summary>
		/// Recupera il punto in cui l'utente rilasca le tabelle nell'area di disegno
		/// </summary>
		private Point GetDropPoint(DragEventArgs e)
		{
			// The drop coordinates are screen coordinates. They are converted to display client
			// coordinates, then to diagram coordinates.
			Point startp = this.dspTables.PointToClient(new Point(e.X, e.Y));
			int x, y;
			this.dspTables.ControlToDiagram(startp.X, startp.Y, out x, out y);
			return new Point(x, y);
		}
		/// <summary>
		/// Disegna tutte le tabelle
		/// </summary>
		/// <param name="performLayout">Se vero, lo layout viene ordinato con l'alogoritmo automatico</param>
		private void DrawTables(int? X = null, int? Y = null, bool performLayout = false)
		{
			// Every redraw hides the Saved indicator; it shows again on the next Save.
			this.pnlShowSave.Visible = false;
			GraphicHelper.DrawTables(tables, X, Y);
			if (performLayout)
				GraphicHelper.PerformTableLayouting(tables);
			GraphicHelper.AssignTableDiagram(true);
		}
		private void WriteConfigLabel()
		{
			this.lblOrm.Text = SessionInfo.Instance.OrmCodeGeneration.ToString();
		}
    private void RefreshAll()
		{
			// Generated code and metadata are wiped for every model so the whole board is rebuilt
			// from the database, and showCodeGenErrors is reset so warnings can appear again.
			GraphicHelper.CleanTableDrawspace();
			TablesCode = string.Empty;
			ProceduresCode = string.Empty;
			showCodeGenErrors = true;
			foreach (TableModel tab in tables)
			{
				tab.GeneratedClass = string.Empty;
				tab.GeneratedClassName = string.Empty;
				tab.GeneratedMapping = string.Empty;
				tab.MetaData = null;
			}
			// With an empty board, only the cleared preview is written.
			if (tables.Count > 0)
			{
				RefreshTablesMetadata();
				DrawTables(null, null);
				GenerateTablesCode();
				GraphicHelper.AssignTableRepositoryIfNecessary();
			}
			this.syntaxDocument.Text = (TablesCode + ProceduresCode).TrimEnd(Environment.NewLine.ToCharArray());
		}
		private void RefreshCode()
		{
			// With no tables, TablesCode is not regenerated and the preview shows whatever
			// TablesCode and ProceduresCode already hold.
			if (tables.Count > 0)
				GenerateTablesCode();
			this.syntaxDocument.Text = (TablesCode + ProceduresCode).TrimEnd(Environment.NewLine.ToCharArray());
		}
        private void ShowCodeFor(IDbObjectModel model)
        {
            // Only tables and views have code to show; any other object type leaves the preview
            // unchanged.
            switch (model.ObjectType)
            {
                case DbObjectType.Table:
                case DbObjectType.View:
                    TableModel table = (TableModel)model;
                    this.syntaxDocument.Text = $"{table.GeneratedClass}\r\n\r\n{table.GeneratedMapping}".TrimEnd(Environment.NewLine.ToCharArray());
                    break;
            }
        }

        private void InitBoard()
		{
			// This is the one place the shared list is replaced, and the new instance is handed to
			// objectSelector at once.
			tables = new List<TableModel>();
			objectSelector.tables = tables;
			GraphicHelper.CleanTableDrawspace();
			txtDomainNamespace.Text = "";
			txtMappingNamespace.Text = "";
			syntaxDocument.Text = "";
			pnlShowSave.Visible = false;
		}
		private void Save(bool saveDomain,bool saveMapping)
		{
			IMappingGenerator mapper = MapGeneratorFactory.GetMapGenerator(SessionInfo.Instance.OrmCodeGeneration);
			// The aggregate files sit directly in SaveFolder, joined to it with a backslash.
			string fileDomainPath = SessionInfo.Instance.SaveFolder + "\\" + "AllDomain.cs";
			string fileMappingPath = SessionInfo.Instance.SaveFolder + "\\" + "AllMapping.cs";
			string fileCodePath = SessionInfo.Instance.SaveFolder + "\\" + "AllCode.cs";
			if (!Directory.Exists(SessionInfo.Instance.SaveFolder))
				Directory.CreateDirectory(SessionInfo.Instance.SaveFolder);
			// In Overwrite mode, the existing aggregate files of what is saved are emptied first.
			// In single-file mode they are rewritten below in any case, but in per-table mode this
			// is what empties them.
			if (File.Exists(fileDomainPath) && SessionInfo.Instance.SaveAction == SaveAction.Overwrite && saveDomain)
				File.WriteAllText(fileDomainPath, "");
			if (File.Exists(fileMappingPath) && SessionInfo.Instance.SaveAction == SaveAction.Overwrite && saveMapping)
				File.WriteAllText(fileMappingPath, "");
			if (File.Exists(fileCodePath) && SessionInfo.Instance.SaveAction == SaveAction.Overwrite)
				File.WriteAllText(fileCodePath, "");
			StringBuilder finalCodeSingleFile = new StringBuilder();
			StringBuilder finalMappingSingleFile = new StringBuilder();
			foreach (TableModel tab in tables)
			{
				// With both flags false, no file is written.
				if (SessionInfo.Instance.FileSaveMode == SaveMode.SingleFile)
				{
					if(saveDomain)
						finalCodeSingleFile.AppendLine(tab.GeneratedClass);
					if(saveMapping)
						finalMappingSingleFile.AppendLine(tab.GeneratedMapping);
				}
				else
				{
					if (saveDomain)
					{
						// Per-table mode writes ClassName.cs and ClassNameMap.cs. With a
						// namespace, GetFileStructure returns a format string whose {0} receives
						// the code, and the mapping structure also gets the domain namespace;
						// without a namespace, the bare code is written.
						if(!string.IsNullOrEmpty(this.txtDomainNamespace.Text))
							File.WriteAllText(SessionInfo.Instance.SaveFolder + "\\" + tab.GeneratedClassName + ".cs", string.Format(mapper.GetFileStructure(tab, this.txtDomainNamespace.Text, CodeFileStructure.Domain, null), tab.GeneratedClass));
						else
							File.WriteAllText(SessionInfo.Instance.SaveFolder + "\\" + tab.GeneratedClassName + ".cs", (tab.GeneratedClass));
					}
					if (saveMapping)
					{
						if(!string.IsNullOrEmpty(this.txtMappingNamespace.Text))
							File.WriteAllText(SessionInfo.Instance.SaveFolder + "\\" + tab.GeneratedClassName + "Map.cs", string.Format(mapper.GetFileStructure(tab, this.txtMappingNamespace.Text, CodeFileStructure.Mapping, this.txtDomainNamespace.Text), tab.GeneratedMapping));
						else
							File.WriteAllText(SessionInfo.Instance.SaveFolder + "\\" + tab.GeneratedClassName + "Map.cs", (tab.GeneratedMapping));
					}
				}
			}
			// Single-file mode writes AllDomain.cs and AllMapping.cs once, after the loop, with
			// one entry per table and trailing newlines trimmed. The file structure receives null
			// in place of a table.
			if (SessionInfo.Instance.FileSaveMode == SaveMode.SingleFile)
			{
				if (saveDomain && !string.IsNullOrEmpty(this.txtDomainNamespace.Text))
					File.WriteAllText(fileDomainPath, string.Format(mapper.GetFileStructure(null, this.txtDomainNamespace.Text, CodeFileStructure.Domain, null), finalCodeSingleFile.ToString().TrimEnd(Environment.NewLine.ToCharArray())));
				else if (saveDomain)
					File.WriteAllText(fileDomainPath, (finalCodeSingleFile.ToString().TrimEnd(Environment.NewLine.ToCharArray())));
				if (saveMapping && !string.IsNullOrEmpty(this.txtMappingNamespace.Text))
					File.WriteAllText(fileMappingPath, string.Format(mapper.GetFileStructure(null, this.txtMappingNamespace.Text, CodeFileStructure.Mapping, null), finalMappingSingleFile.ToString().TrimEnd(Environment.NewLine.ToCharArray())));
				else if (saveMapping)
					File.WriteAllText(fileMappingPath, (finalMappingSingleFile.ToString().TrimEnd(Environment.NewLine.ToCharArray())));
			}
			// Shows the Saved label and the folder button.
			this.pnlShowSave.Visible = true;
		}
		#endregion
	}
}
