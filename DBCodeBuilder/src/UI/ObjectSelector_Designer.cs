/*
 * A WinForms control for picking a database schema and then an object kind, which lists that
 * schema's tables and views in an ObjectListView with a text filter. The schema list comes from a
 * query run once when the control is built at run time, with a blank row placed first. Picking a
 * kind fetches names through DbMetadata, removes every object already held in the shared tables
 * list, and shows the rest. Entries in tables that are no longer found in the schema are dropped
 * from it and reported as "OWNER.NAME" strings. LoadByConfig restores a saved schema and kind with
 * both change handlers detached, so it runs the load steps itself in order.
 */
using Alsing.SourceCode;
using BrightIdeasSoftware;
using DBCodeBuilder.Core.Classes;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Interfaces;
using DBCodeBuilder.Core.Models;
using FenraLin.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DBCodeBuilder.UI
{
	public class ObjectSelector_Designer : HComp
	{
		/// <summary>
		/// Raised with null sender and args when the user picks a non-blank schema; LoadByConfig
		/// does not raise it because it detaches the handler first.
		/// </summary>
		public event EventHandler OnSchemaChanged;

		/// <summary>
		/// Service name passed to every DbCustom and DbMetadata call in this control.
		/// </summary>
		const string serviceName = "app";
		/// <summary>
		/// Empty string when there is no selection, for example before the data source is set.
		/// </summary>
		public string SelectedOwner { get { return cmBoxSchema.SelectedValue == null ? "" : cmBoxSchema.SelectedValue.ToString(); } }
		public string SelectedObjectType { get { return cmBoxObjectType.SelectedValue == null ? "" : cmBoxObjectType.SelectedValue.ToString(); } }
		/// <summary>
		/// Shared list that CleanupObjects reads and prunes. Callers must set it before an object
		/// kind is chosen.
		/// </summary>
		public List<TableModel> tables { get; set; }

		private System.ComponentModel.IContainer components = null;

		#region Constructor / Destructor
		public ObjectSelector_Designer() : base()
		{
			InitializeComponent();

			// RunTime Only
			if (!this.IsDesignMode)
			{
				// The aspect text is blanked so the column shows only the icon: index 0 (table) or
				// 1 (view) in imageList1. Any other kind throws.
				clmImage.AspectGetter = x => ((IDbObjectModel)x).ObjectType;
				clmImage.AspectToStringConverter = delegate (object x) { return String.Empty; };
				clmImage.ImageGetter = x =>
				{
					switch (((IDbObjectModel)x).ObjectType)
					{
						case DbObjectType.View:
							return 1;
						case DbObjectType.Table:
							return 0;
						default:
							throw new Exception("Object unrecognized");
					}
				};
				clmImage.TextAlign = HorizontalAlignment.Center;

				// The blank row inserted at index 0 is the "no schema" choice that the schema
				// handler and LoadByConfig test for.
				var tb = DbCustom.GetTable("SELECT * FROM ALL_USERS ORDER BY USERNAME ASC", serviceName);
				var item = tb.NewRow();
				item["USERNAME"] = "";
				tb.Rows.InsertAt(item, 0);
				cmBoxSchema.DisplayMember = "USERNAME";
				cmBoxSchema.ValueMember = "USERNAME";
				cmBoxSchema.DataSource = tb;
			}
		}

		#endregion

		private void cmBoxSchema_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the blank row. The kind combo and the list are emptied and no event is
			// raised.
			if (cmBoxSchema.SelectedIndex == 0)
			{
				cmBoxObjectType.DataSource = null;
				olvItems.ClearObjects();
			}
			else
			{
				LoadObjectTypeCombo();
				OnSchemaChanged?.Invoke(null, null);
			}
		}
		private void LoadObjectTypeCombo()
		{
			// Text and Value are identical because SearchObjects and CleanupObjects switch on the
			// displayed text. Rebinding the combo returns it to the blank entry, so a kind must be
			// picked again after each schema change.
			var objs = new[] {
				new { Text = "", Value = "" },
				new { Text = "Tables", Value = "Tables" },
				new { Text = "Views", Value = "Views" },
				new { Text = "All", Value = "All" }
				};
			cmBoxObjectType.DisplayMember = "Text";
			cmBoxObjectType.ValueMember = "Value";
			cmBoxObjectType.DataSource = objs;
		}
		private void cmBoxObjectType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// -1 is left when the schema handler clears the data source: no type either.
			if (cmBoxObjectType.SelectedIndex <= 0)
			{
				olvItems.ClearObjects();
				txtFiltro.Enabled = false;
				txtFiltro.Text = "";
			}
			else
			{
				txtFiltro.Enabled = true;
				RefreshObjects();
			}
		}
		private void txtFiltro_TextChanged(object sender, EventArgs e)
		{
			// Each keystroke builds a new contains-match filter and a renderer that highlights the
			// matched text.
			var filter = TextMatchFilter.Contains(olvItems, txtFiltro.Text);

			olvItems.ModelFilter = filter;
			olvItems.DefaultRenderer = new HighlightTextRenderer(filter);
		}
		private List<IDbObjectModel> SearchAllObjects() => GetObjects(ObjectView.All);
		private List<IDbObjectModel> SearchObjects()
		{
			// These strings must match the ones in LoadObjectTypeCombo. The blank entry falls
			// through to an empty list.
			switch (cmBoxObjectType.Text)
			{
				case "Tables":
					return GetObjects(ObjectView.Tables);
				case "Views":
					return GetObjects(ObjectView.Views);
				case "All":
					return GetObjects(ObjectView.All);
			}
			return new List<IDbObjectModel>();
		}
		private List<IDbObjectModel> GetObjects(ObjectView objectView)
		{
			var ret = new List<IDbObjectModel>();
			// A schema must be selected, because a null SelectedValue would throw here.
			var owner = cmBoxSchema.SelectedValue.ToString();
			switch (objectView)
			{
				case ObjectView.Tables:
					ret.AddRange(GetTables(owner));
					break;
				case ObjectView.Views:
					ret.AddRange(GetViews(owner));
					break;
				case ObjectView.All:
					// "All" makes two metadata calls and puts tables before views.
					ret.AddRange(GetTables(owner));
					ret.AddRange(GetViews(owner));
					break;
			}
			return ret;
		}
		private static IEnumerable<TableModel> GetTables(string owner)
		{
			var ret = DbMetadata.GetTableListBySchema(owner, serviceName);
			return ret.Select(name => new TableModel() { Name = name, Owner = owner }).ToList();
		}
		private static IEnumerable<ViewModel> GetViews(string owner)
		{
			var ret = DbMetadata.GetViewListBySchema(owner, serviceName);
			return ret.Select(name => new ViewModel() { Name = name, Owner = owner }).ToList();
		}
		public void RemoveObjects(List<IDbObjectModel> obj)
		{
			olvItems.RemoveObjects(obj);
		}
		public void RemoveObject(IDbObjectModel obj)
		{
			olvItems.RemoveObject(obj);
		}
		/// <summary>
		/// Example: "Tables" is selected, tables holds table models A and B, and the fetched list
		/// is [A, C]. A is removed from the fetched list, leaving [C]. B is not found, so "OWNER.B"
		/// is returned and B is removed from tables.
		/// </summary>
		private List<string> CleanupObjects(List<IDbObjectModel> allDbObjs)
		{
			var selectedValue = cmBoxObjectType.Text;
			List<TableModel> toClean;
			List<string> ret = new List<string>();
			switch (selectedValue)
			{
				case "Tables":
					toClean = tables.Where(t => t.ObjectType == DbObjectType.Table).ToList();
					CleanObjectList(allDbObjs, toClean.Cast<IDbObjectModel>().ToList(), ret);
					break;
				case "Views":
					toClean = tables.Where(t => t.ObjectType == DbObjectType.View).ToList();
					CleanObjectList(allDbObjs, toClean.Cast<IDbObjectModel>().ToList(), ret);
					break;
				case "All":
					CleanObjectList(allDbObjs, tables.Cast<IDbObjectModel>().ToList(), ret);
					break;
			}
			return ret;
		}
		private void CleanObjectList(List<IDbObjectModel> allDbObjs, List<IDbObjectModel> toClean, List<string> anomalie)
		{
			// toClean is a separate list built with ToList, so removing entries from tables inside
			// this loop does not disturb the iteration.
			foreach (var model in toClean)
				if (TryRemoveObject(allDbObjs, model, anomalie))
					continue;
				else
				{
					if (model.GetType() == typeof(TableModel))
					{
						tables.Remove(tables.Single(t => t.Name == model.Name));
					}
				}
		}
		private static bool TryRemoveObject(List<IDbObjectModel> allDbObjs, IDbObjectModel table, List<string> ret)
		{
			// Matching uses Name only and ignores owner and kind. If two fetched objects share a
			// name, SingleOrDefault throws.
			if (allDbObjs.SingleOrDefault(t => t.Name == table.Name) == null)
			{
				ret.Add(table.Owner + "." + table.Name);
				return false;
			}
			else
			{
				allDbObjs.Remove(allDbObjs.Single(t => t.Name == table.Name));
				return true;
			}
		}
		/// <summary>
		/// Returns false only when the saved owner is not among the schema rows. exceptions
		/// receives the saved objects that no longer exist.
		/// </summary>
		internal bool LoadByConfig(ConfigSetup configs, out List<string> exceptions)
		{
			exceptions = new List<string>();
			// Pulisce
			Reset();

			if (string.IsNullOrEmpty(configs.Owner)) return true; // ok configurazione senza dati

			// Setta 
			cmBoxSchema.SelectedIndexChanged -= cmBoxSchema_SelectedIndexChanged;
			cmBoxSchema.SelectedValue = configs.Owner;
			// The blank row or no row means the saved owner was not among the loaded rows.
			if (cmBoxSchema.SelectedIndex.In(0, -1))
			{
				cmBoxSchema.SelectedIndexChanged += cmBoxSchema_SelectedIndexChanged;
				MessageBox.Show("Loaded configuration references a non-existent schema!");
				return false;
			}
			cmBoxSchema.SelectedIndexChanged += cmBoxSchema_SelectedIndexChanged;

			// Carica combo
			LoadObjectTypeCombo();

			if (string.IsNullOrEmpty(configs.SelectedObjectType)) return true; // ok configurazione senza dati
			// Detached so that the handler's RefreshObjects does not run before the cleanup below.
			cmBoxObjectType.SelectedIndexChanged -= cmBoxObjectType_SelectedIndexChanged;
			cmBoxObjectType.SelectedValue = configs.SelectedObjectType;
			cmBoxObjectType.SelectedIndexChanged += cmBoxObjectType_SelectedIndexChanged;
			txtFiltro.Enabled = true;
			// Cleanup runs against all of the schema's objects. This report is kept and returned.
			var allDbObjs = SearchAllObjects();
			exceptions = CleanupObjects(allDbObjs);
			// Carica tabelle
			RefreshObjects();
			return true;
		}
		internal void RefreshObjects()
		{
			// The list is fetched for the chosen kind, objects already in tables are removed, and
			// the remainder is displayed.
			var dbObjectsToUse = SearchObjects();
			CleanupObjects(dbObjectsToUse);
			olvItems.Objects = dbObjectsToUse;
		}
		public void Reset()
		{
			// When the index actually changes, the schema handler also clears the kind combo.
			cmBoxSchema.SelectedIndex = 0;
			txtFiltro.Enabled = false;
			olvItems.ClearObjects();
		}
		internal void SelectObjectsByName(List<string> list)
		{
			// Selects by name among the objects currently shown.
			olvItems.SelectObjects(olvItems.Objects.Cast<IDbObjectModel>().Where(t => list.Contains(t.Name)).ToList());
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectSelector_Designer));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.olvItems = new BrightIdeasSoftware.ObjectListView();
			this.clmImage = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.olvColumn2 = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtFiltro = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cmBoxObjectType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmBoxSchema = new System.Windows.Forms.ComboBox();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.olvItems)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Table.jpg");
			this.imageList1.Images.SetKeyName(1, "View.jpg");
			this.imageList1.Images.SetKeyName(2, "Procedure.jpg");
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.olvItems);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(2, 83);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(196, 408);
			this.panel2.TabIndex = 6;
			// 
			// olvItems
			// 
			this.olvItems.AllColumns.Add(this.clmImage);
			this.olvItems.AllColumns.Add(this.olvColumn2);
			this.olvItems.CellEditUseWholeCell = false;
			this.olvItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmImage,
            this.olvColumn2});
			this.olvItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.olvItems.EmptyListMsg = "No objects found";
			this.olvItems.FullRowSelect = true;
			this.olvItems.HasCollapsibleGroups = false;
			this.olvItems.HideSelection = false;
			this.olvItems.IsSimpleDragSource = true;
			this.olvItems.Location = new System.Drawing.Point(0, 0);
			this.olvItems.Name = "olvItems";
			this.olvItems.OwnerDraw = true;
			this.olvItems.ShowGroups = false;
			this.olvItems.Size = new System.Drawing.Size(196, 408);
			this.olvItems.SmallImageList = this.imageList1;
			this.olvItems.TabIndex = 0;
			this.olvItems.UseCompatibleStateImageBehavior = false;
			this.olvItems.UseFiltering = true;
			this.olvItems.View = System.Windows.Forms.View.Details;
			// 
			// clmImage
			// 
			this.clmImage.Text = "";
			this.clmImage.Width = 25;
			// 
			// olvColumn2
			// 
			this.olvColumn2.AspectName = "Name";
			this.olvColumn2.FillsFreeSpace = true;
			this.olvColumn2.Text = "Object name";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.txtFiltro);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.cmBoxObjectType);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.cmBoxSchema);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(2, 2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(196, 81);
			this.panel1.TabIndex = 5;
			// 
			// txtFiltro
			// 
			this.txtFiltro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtFiltro.Enabled = false;
			this.txtFiltro.Location = new System.Drawing.Point(58, 57);
			this.txtFiltro.Name = "txtFiltro";
			this.txtFiltro.Size = new System.Drawing.Size(135, 20);
			this.txtFiltro.TabIndex = 402;
			this.txtFiltro.TextChanged += new System.EventHandler(this.txtFiltro_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(20, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 13);
			this.label2.TabIndex = 401;
			this.label2.Text = "Filter:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 33);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "Objects:";
			// 
			// cmBoxObjectType
			// 
			this.cmBoxObjectType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmBoxObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmBoxObjectType.FormattingEnabled = true;
			this.cmBoxObjectType.Location = new System.Drawing.Point(58, 30);
			this.cmBoxObjectType.Name = "cmBoxObjectType";
			this.cmBoxObjectType.Size = new System.Drawing.Size(135, 21);
			this.cmBoxObjectType.TabIndex = 7;
			this.cmBoxObjectType.SelectedIndexChanged += new System.EventHandler(this.cmBoxObjectType_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Schema:";
			// 
			// cmBoxSchema
			// 
			this.cmBoxSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cmBoxSchema.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cmBoxSchema.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cmBoxSchema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmBoxSchema.FormattingEnabled = true;
			this.cmBoxSchema.Location = new System.Drawing.Point(58, 3);
			this.cmBoxSchema.Name = "cmBoxSchema";
			this.cmBoxSchema.Size = new System.Drawing.Size(135, 21);
			this.cmBoxSchema.TabIndex = 400;
			this.cmBoxSchema.SelectedIndexChanged += new System.EventHandler(this.cmBoxSchema_SelectedIndexChanged);
			// 
			// ObjectSelector_Designer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "ObjectSelector_Designer";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.Size = new System.Drawing.Size(200, 493);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.olvItems)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		private System.Windows.Forms.ComboBox cmBoxSchema;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private ObjectListView olvItems;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmBoxObjectType;
		private System.Windows.Forms.Label label1;
		private OLVColumn clmImage;
		private OLVColumn olvColumn2;
		/// <summary>
		/// The image order (table, view, procedure) fixes the indexes returned by clmImage's
		/// ImageGetter.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TextBox txtFiltro;
		private System.Windows.Forms.Label label2;
	}
}
