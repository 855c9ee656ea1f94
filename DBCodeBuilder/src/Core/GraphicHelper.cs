using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dataweb.NShape;
using Dataweb.NShape.Advanced;
using Dataweb.NShape.Commands;
using Dataweb.NShape.GeneralShapes;
using Dataweb.NShape.Layouters;
using Dataweb.NShape.SoftwareArchitectureShapes;
using Dataweb.NShape.WinFormsUI;
using DBCodeBuilder.Core.Classes;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Models;
using FenraLin.Data.DbMetadataClasses;
using System.Drawing;
using Label = Dataweb.NShape.GeneralShapes.Label;


namespace DBCodeBuilder.Core
{
    /// <summary>
    /// Classe contenente tutti i metodi che utilizzano la libreria NShapes, in questo modo si isola la modifica 
    /// in punti specifici per variazioni nei metodi di NShape o per l'aggiunta di ulteriori librerie di Draw
    /// A meno di metodi specifici la classe si rigenera sulla base delle richieste degli altri moduli, anche la 
    /// flessibilità è stata ricercata in maniera specifica per utilizzare passaggi di parametri con il minor numero 
    /// di elementi possibili
    /// </summary>
    /// <seealso cref="Extensions" /> 
    /// <seealso cref="EntityGenerator" />
    /// <remarks>Si consiglia una continua manutenzione della classe per tenerne leggibile il contenuto</remarks>
    internal class GraphicHelper
    {
        #region Variabili interne

        private const int _defaultHeightForEachColumn = 30, _defaultTableHeightOffset = 50, _defaultTableWidthOffset = 15;

        /// <summary>
        /// Repository per gestire gli oggetti di sistema per la gestione delle shapes
        /// </summary>
        private CachedRepository Repository;
        /// <summary>
        /// Diagramma in cui viene disegnato il contenuto della classe, utilizzabile come trasporto per salvataggio
        /// </summary>
        private Diagram TableDiagram;
        /// <summary>
        /// Area di Disegno, attraverso Display ed il correlato ShapeCollection è possibile aggiungere e rimuovere shapes
        /// in maniera trasparente e compatibile con le librerie Nshape
        /// </summary>
        private Display TableDisplay;
        /// <summary>
        /// Progetto attualmente utilizzato, utile per accedere allo stile di stampa delle shapes
        /// </summary>
        private Project Project;
        /// <summary>
        /// ShapeType rappresentativo di una singola tabella come una shape contentitore che contiene più elementi
        /// </summary>
        private ShapeType TableShape;
        /// <summary>
        /// ShapeType rappresentativo di una linea che collega due tabelle (FK)
        /// </summary>
        private ShapeType RelationshipShape;
        /// <summary>
        /// ShapeType rappresentativo di un testo da stampare a video
        /// </summary>
        private ShapeType LblShape;
        /// <summary>
        /// Font base per la creazione di tabelle/root esteso a tutte le tabelle, utilizzato per la stima dell'occupazione
        /// di ogni tabella
        /// </summary>
        private Font baseEntityFont;

        /// <summary>
        /// Definisce se l'area di disegno è presente o meno all'interno del repository
        /// </summary>
        public bool TableDiagramInRepository
        {
            get { return Project.Repository.GetDiagrams().Contains(TableDiagram); }
        }

        #endregion

        #region Costruttori

        /// <summary>
        /// Creazione della classe
        /// </summary>
        /// <param name="repository">Repository di gestione progetto</param>
        /// <param name="project">Progetto corrente</param>
        /// <param name="tableDiagram">Diagramma contenuto nel progetto</param>
        /// <param name="tableDisplay">Area di disegno su cui si stamperanno le tabelle</param>
        public GraphicHelper(CachedRepository repository, Project project, Diagram tableDiagram, Display tableDisplay)
        {
            Project = project;
            Repository = repository;
            TableDiagram = tableDiagram;
            TableDisplay = tableDisplay;
        }

        /// <summary>
        /// Settaggio delle forme di sistema da poter utilizzare
        /// </summary>
        /// <param name="tableShape">Forma contentitore per tabelle</param>
        /// <param name="relationshipShape">Forma contenitore per relazioni</param>
        /// <param name="lblShape">Forma contenitore per testi</param>
        public void SetDefaultShapes(ShapeType tableShape, ShapeType relationshipShape, ShapeType lblShape)
        {
            TableShape = tableShape;
            RelationshipShape = relationshipShape;
            LblShape = lblShape;
            // The instance is created only to read its column character style. It is never added
            // to the diagram.
            var entity = (EntitySymbol)tableShape.CreateInstance();
            baseEntityFont = new Font(entity.ColumnCharacterStyle.FontFamily, entity.ColumnCharacterStyle.SizeInPoints, FontStyle.Bold);
        }

        #endregion

        #region Metodi aggiunta/elaborazione di shapes sul diagramma

        /// <summary>
        /// Inserimento e disegno di più tabelle in base all'ArrayList di tabelle passato in ingresso
        /// </summary>
        /// <param name="tables">Tabelle da inserire</param>
        /// <param name="X">Se nullo viene inserito al centro, se un valore valido sulla X</param>
        /// <param name="Y">Se nullo viene inserito al centro, se un valore valido sulla Y</param>
        public void DrawTables(List<TableModel> tables, int? X = null, int? Y = null)
        {
            foreach (var table in tables)
                DrawTable(table, X, Y);

            // Must run after all tables are drawn, because the lines look up their end shapes by
            // tag.
            DrawTableRelationships(tables);
        }
        /// <summary>
        /// Inserimento di relazioni fra tabelle in base alla collezione passata in ingresso
        /// </summary>
        /// <param name="tables">Collezione contenente le tabelle in elaborazione</param>
        /// <param name="addToRepository">Nel caso positivo le relazioni saranno inserite all'interno del repository</param>
        private void DrawTableRelationships(List<TableModel> tables, bool addToRepository = false)
        {
            var links = GetLinkedTables(tables);
            foreach (var link in links)
                DrawTableLink(link, tables, addToRepository);
        }
        /// <summary>
        /// Inserimento tabella sul diagramma
        /// </summary>
        /// <param name="table">Modello della tabella da inserire</param>
        /// <param name="X">Se nullo viene inserito al centro, se un valore valido sulla X</param>
        /// <param name="Y">Se nullo viene inserito al centro, se un valore valido sulla Y</param>
        /// <param name="addToRepository">Nel caso positivo le tabelle saranno inserite all'interno del repository</param>
        public void DrawTable(TableModel table, int? X = null, int? Y = null, bool addToRepository = false)
        {
            int maxWidth;
            EntitySymbol shape = (EntitySymbol)TableShape.CreateInstance();
            shape.FillStyle = (table.ObjectType == DbObjectType.Table)
                ? (FillStyle)Project.Design.FindStyleByName("fillStyleTable", typeof(FillStyle))
                : (FillStyle)Project.Design.FindStyleByName("fillStyleView", typeof(FillStyle));

            AddcolumnsToEntitySymbol(shape, table.MetaData, out maxWidth);

            shape.Text = string.IsNullOrEmpty(table.UserMapping.ClassName) ? table.MetaData.Name : table.UserMapping.ClassName;
            // Tag is always the metadata name, even when the displayed text is the class name. All
            // lookups by table use this tag.
            shape.Tag = table.MetaData.Name;

            // A stored placement always wins. Otherwise the given X and Y are used, or the diagram
            // centre when both are null. With only one of X and Y given and no placement, no
            // branch runs and the fresh instance keeps its default position and size.
            if (table.ShapePlacementInfo == null && X != null && Y != null)
            {
                shape.X = X.Value;
                shape.Y = Y.Value;
                // Width is the widest measured text plus 15. Height is 30 per column plus 50, so 4
                // columns give 4*30+50 = 170.
                shape.Width = maxWidth + _defaultTableWidthOffset;
                shape.Height = table.MetaData.Columns.Count * _defaultHeightForEachColumn + _defaultTableHeightOffset;
            }
            else if (table.ShapePlacementInfo == null && X == null && Y == null)
            {
                shape.X = TableDiagram.Width / 2;
                shape.Y = TableDiagram.Height / 2;
                shape.Width = maxWidth + _defaultTableWidthOffset;
                shape.Height = table.MetaData.Columns.Count * _defaultHeightForEachColumn + _defaultTableHeightOffset;
            }
            else if (table.ShapePlacementInfo != null)
            {
                shape.X = table.ShapePlacementInfo.Location.X;
                shape.Y = table.ShapePlacementInfo.Location.Y;
                shape.Width = table.ShapePlacementInfo.Size.Width;
                shape.Height = table.ShapePlacementInfo.Size.Height;
            }

            // The placement is recorded in the model because label direction and later redraws
            // read it from there.
            if (table.ShapePlacementInfo == null)
                table.ShapePlacementInfo = new ShapePlacementInformation
                                           {
                                               Location = new Point(shape.X, shape.Y),
                                               Size = new Size(shape.Width, shape.Height),
                                               ShapeTag = (string)shape.Tag
                                           };

            // Tables take the top z-order while lines and labels take the bottom one, so table
            // boxes are painted over the connectors.
            TableDiagram.Shapes.Add(shape, Project.Repository.ObtainNewTopZOrder(TableDiagram));
            // DrawTables calls this with the default false, so those shapes reach the diagram
            // only.
            if (addToRepository) Repository.Insert(shape, TableDiagram);
        }
        /// <summary>
        /// Inserimento link fra due tabelle, metodo mediatore per discretizzare le logiche nell'inserimento delle linee e delle label
        /// </summary>
        /// <param name="kvpLink">Entità collegate</param>
        /// <param name="tablesContainer">Tabelle in elaborazione</param>
        /// <param name="addToRepository">Nel caso positivo le relazioni saranno inserite all'interno del repository</param>
        private void DrawTableLink(Tuple<string, string> kvpLink, List<TableModel> tablesContainer, bool addToRepository)
        {
            var fk = DrawRelationshipLine(kvpLink, tablesContainer, addToRepository);
            DrawRelationshipLabel(kvpLink, fk, tablesContainer, addToRepository);
        }

        /// <summary>
        /// Creazione delle label da inserire sui link fra due o meno entità
        /// </summary>
        /// <param name="kvpLink">Links</param>
        /// <param name="fk">RectangularLine di riferimento</param>
        /// <param name="tablesContainer">Tabelle in elaborazione</param>
        /// <param name="addToRepository">Nel caso positivo le relazioni saranno inserite all'interno del repository</param>
        private void DrawRelationshipLabel(Tuple<string, string> kvpLink, RectangularLine fk, List<TableModel> tablesContainer, bool addToRepository)
        {
            // Scans the vertical centre line of the bounding box from top to bottom and takes the
            // first point that lies on the line. For example, a box at X=100 with Width=200 tests
            // x=200 from the top edge down. If no point hits, (0,0) is returned.
            Point labelPoint = GetLineApproximateMiddleConnectionPoint(fk);
            // The point is added before the self-link check, so a line from a table to itself
            // still gains this connection point.
            var relativeControlPoint = fk.AddConnectionPoint(labelPoint.X, labelPoint.Y);

            if (kvpLink.Item1 == kvpLink.Item2) return;

            var rel = GetRelationshipByTables(tablesContainer, kvpLink.Item1, kvpLink.Item2);
            var placeToLeft = GetLabelDirectionByRelationshipEntities(fk, tablesContainer);

            Label lbl = (Label)LblShape.CreateInstance();
            if (!rel.Generate)
            {
                lbl.CharacterStyle = (CharacterStyle)Project.Design.FindStyleByName("LabelStyleNotGen", typeof(CharacterStyle));
                fk.LineStyle = (LineStyle)Project.Design.FindStyleByName("RelNotGenerated", typeof(LineStyle));
            }
            else
            {
                lbl.CharacterStyle = (CharacterStyle)Project.Design.FindStyleByName("LabelStyle", typeof(CharacterStyle));
                fk.LineStyle = (LineStyle)Project.Design.FindStyleByName("RelGenerated", typeof(LineStyle));
            }

            if (rel.RelType == DbRelationshipType.OneToOne)
                lbl.Text = "<-1...1->";
            else
            {
                if (placeToLeft == LabelDirection.Right)
                    lbl.Text = "--N...1->";
                else if (placeToLeft == LabelDirection.Left)
                    lbl.Text = "<-1...N-";
            }

            lbl.Tag = $"{kvpLink.Item1}|{kvpLink.Item2}L";

            if (rel.Generate) lbl.CharacterStyle = (CharacterStyle)Project.Design.CharacterStyles["LabelStyle"];

            // Glues the label's first connectable control point to the point added on the line, so
            // the label follows the line when the tables move.
            lbl.Connect(lbl.GetControlPointIds(ControlPointCapabilities.Connect).ToList()[0], fk, relativeControlPoint);

            TableDiagram.Shapes.Add(lbl, Project.Repository.ObtainNewBottomZOrder(TableDiagram));
            if (addToRepository) Repository.Insert(lbl, TableDiagram);
        }

        /// <summary>
        /// Creazione della linea che successivamente sarà utilizzata per disegnare la relazione fra due tabelle
        /// </summary>
        /// <param name="kvpLink">Link da disegnare</param>
        /// <param name="tablesContainer">Tabelle in elaborazione</param>
        /// <param name="addToRepository">Nel caso positivo le relazioni saranno inserite all'interno del repository</param>
        /// <returns>Linea formattata secondo il tipo di relazione</returns>
        private RectangularLine DrawRelationshipLine(Tuple<string, string> kvpLink, IEnumerable<TableModel> tablesContainer, bool addToRepository)
        {
            RectangularLine fk = (RectangularLine)RelationshipShape.CreateInstance();

            fk.LineStyle = Project.Design.LineStyles.Thick;
            fk.EndCapStyle = Project.Design.CapStyles.ClosedArrow;
            var rel = GetRelationshipByTables(tablesContainer, kvpLink.Item1, kvpLink.Item2).RelType;
            if (rel == DbRelationshipType.OneToOne) fk.StartCapStyle = Project.Design.CapStyles.ClosedArrow;

            // Single requires exactly one shape tagged with each table name. Both tables must
            // therefore be on the diagram, which is why DrawTables draws every table before any
            // relationship.
            fk.Connect(ControlPointId.FirstVertex, TableDiagram.Shapes.Single(t => ((string)t.Tag) == kvpLink.Item1), ControlPointId.Reference);
            fk.Connect(ControlPointId.LastVertex, TableDiagram.Shapes.Single(t => ((string)t.Tag) == kvpLink.Item2), ControlPointId.Reference);
            // Line tags follow the form "Source|Target" plus a one-character suffix, "R" for lines
            // and "L" for labels. Every lookup strips that last character and splits on '|', so
            // table names must not contain '|'.
            fk.Tag = $"{kvpLink.Item1}|{kvpLink.Item2}R";
            TableDiagram.Shapes.Add(fk, Project.Repository.ObtainNewBottomZOrder(TableDiagram));

            if (addToRepository) Repository.Insert(fk, TableDiagram);

            return fk;
        }
        #endregion

        #region manipolazione modelli

        /// <summary>
        /// Modifica all'interno del repository di una Tabella (Nel caso di labels e shapes)
        /// </summary>
        /// <param name="tables">Tabelle in elaborazione</param>
        public void UpdateTableRelationships(List<TableModel> tables)
        {
            // All lines and labels on the diagram are deleted, not only those of the given tables,
            // and then redrawn straight into the repository.
            CleanupTableRelationships();
            DrawTableRelationships(tables, true);
        }
        /// <summary>
        /// Modifica all'interno del repository di una tabella e reinserimento nel diagram
        /// </summary>
        /// <param name="newModel">Nuovo modello da inserire</param>
        public void UpdateTableShape(TableModel newModel)
        {
            var shape = TableDiagram.Shapes.Single(t => ((string)t.Tag) == newModel.Name);
            ((EntitySymbol)shape).Text = string.IsNullOrEmpty(newModel.UserMapping.ClassName) ? ((EntitySymbol)shape).Text : newModel.UserMapping.ClassName;
            Repository.Update(shape);
        }
        /// <summary>
        /// Aggiornamento di una linea all'interno del repository
        /// </summary>
        /// <param name="newRel">Nuovo elemento da inserire</param>
        public void UpdateRelationshipLine(DbRelationship newRel)
        {
            // Two lines with this tag, from two foreign keys between the same tables, cannot be
            // told apart, so both are left unchanged as their labels are.
            if (TableDiagram.Shapes.Count(t => (string)t.Tag == $"{newRel.OriginalTable}|{newRel.RefTable}R") > 1) return;
            var line = (RectangularLine)TableDiagram.Shapes.Single(t => (string)t.Tag == $"{newRel.OriginalTable}|{newRel.RefTable}R");
            // Relationship types other than these two leave the caps unchanged.
            switch (newRel.RelType)
            {
                case DbRelationshipType.OneToOne:
                    line.StartCapStyle = Project.Design.CapStyles.ClosedArrow;
                    line.EndCapStyle = Project.Design.CapStyles.ClosedArrow;
                    break;
                case DbRelationshipType.ManyToOne:
                    line.StartCapStyle = Project.Design.CapStyles.None;
                    line.EndCapStyle = Project.Design.CapStyles.ClosedArrow;
                    break;
            }
            Repository.Update(line);
        }
        /// <summary>
        /// Aggiornamento di una specifica label all'interno del repository, utilizzato nel caso che una relazione venisse modificata
        /// a seguito di operazioni utente non collegate all'aggiunta/rimozione di una tabella
        /// </summary>
        /// <param name="newRel">Relazione da modificare</param>
        /// <param name="tableContainer">Tabelle in elaborazione</param>
        public void UpdateRelationshipLabel(DbRelationship newRel, List<TableModel> tableContainer = null)
        {
            var existsRelationship = TableDiagram.Shapes.Count(t => (string)t.Tag == $"{newRel.OriginalTable}|{newRel.RefTable}L");

            // More than one label with this tag means two foreign keys link the same tables. The
            // label to update cannot be told apart, so both are left unchanged.
            if (existsRelationship > 1) return; //In questo caso esistono già due entità con due label che identificano la cardinalità, non facciamo nulla
            var lbl = (Label)TableDiagram.Shapes.SingleOrDefault(t => (string)t.Tag == $"{newRel.OriginalTable}|{newRel.RefTable}L");
            var line = (RectangularLine)TableDiagram.Shapes.SingleOrDefault(t => (string)t.Tag == $"{newRel.OriginalTable}|{newRel.RefTable}R");

            // Returns only when both shapes are missing.
            if (line == null && lbl == null) return; //Se null è tutto un giro per visualizzazioni

            if (!newRel.Generate)
            {
                lbl.CharacterStyle = (CharacterStyle)Project.Design.FindStyleByName("LabelStyleNotGen", typeof(CharacterStyle));
                line.LineStyle = (LineStyle)Project.Design.FindStyleByName("RelNotGenerated", typeof(LineStyle));
            }
            else
            {
                lbl.CharacterStyle = (CharacterStyle)Project.Design.FindStyleByName("LabelStyle", typeof(CharacterStyle));
                line.LineStyle = (LineStyle)Project.Design.FindStyleByName("RelGenerated", typeof(LineStyle));
            }
            switch (newRel.RelType)
            {
                case DbRelationshipType.OneToOne:
                    lbl.Text = "<-1...1->";
                    break;
                case DbRelationshipType.ManyToOne:
                    // Without the table list the direction cannot be computed, so the many-to-one
                    // text is used as the default.
                    if (tableContainer == null)
                    {
                        lbl.Text = "--N...1->";
                        break;
                    }
                    var placeLblToLeft = GetLabelDirectionByRelationshipEntities(line, tableContainer);
                    if (placeLblToLeft == LabelDirection.Left)
                        lbl.Text = "<-1...N--";
                    else if (placeLblToLeft == LabelDirection.Right)
                        lbl.Text = "--N...1->";
                    break;
            }

            Repository.Update(lbl);
            Repository.Update(line);
        }

        /// <summary>
        /// Aggiornamento di più relazioni sul diagram, solitamente metodo utilizzato per update massivi
        /// </summary>
        /// <param name="rels">Relazioni da Aggiornare</param>
        /// <param name="tableContainer">Tabelle in elaborazione</param>
        internal void UpdateRelationshipLabels(List<DbRelationship> rels, List<TableModel> tableContainer)
        {
            foreach (var rel in rels)
                UpdateRelationshipLabel(rel, tableContainer);
        }
        #endregion

        #region operazioni di layouting/stessa selezione tabelle sul diagram

        /// <summary>
        /// Ripulizia delle relazioni all'interno del repository, utilizzato massivamente quando una relazione viene modificata
        /// e si necessita ridisegnarla
        /// </summary>
        private void CleanupTableRelationships()
        {
            var relationships = GetAllRelationships();
            var labels = GetAllLabels();

            if (relationships.Any()) DeleteShapes(relationships);
            if (labels.Any()) DeleteShapes(labels);
        }
        /// <summary>
        /// Ripulisce completamente l'area dal contenuto del diagramma e ricrea un diagramma vuoto nell'area di disegno
        /// </summary>
        public void CleanTableDrawspace()
        {
            if (TableDiagram == null)
                return;

            TableDiagram.Clear();
            TableDisplay.Clear();
            // DeleteAll runs only for a diagram the repository still holds.
            if (Project.Repository.GetDiagrams().Contains(TableDiagram)) //Aggiunta di controllo per risoluzione di json date non valida
                Project.Repository.DeleteAll(TableDiagram);
        }
        /// <summary>
        /// Rimozione delle relazioni quando si rimuove una o più entità dal diagram
        /// </summary>
        /// <param name="removed">Entità da rimuovere</param>
        public void RemoveLinkedShapes(List<EntitySymbol> removed)
        {
            foreach (var ent in removed)
            {
                var relationships = GetRelationshipsByEntity(ent);
                var relationshipLabels = GetRelationshipLabelsByEntity(ent);

                if (relationships.Any()) DeleteShapes(relationships);
                if (relationshipLabels.Any()) DeleteShapes(relationshipLabels);
            }
        }
        /// <summary>
        /// Rimozione di shapes dal diagram
        /// </summary>
        /// <param name="labels">Shapes da rimuovere</param>
        private void DeleteShapes(IEnumerable<Shape> labels)
        {
            var deleteCommand = new DeleteShapesCommand(Repository, TableDiagram, labels, false);
            deleteCommand.Execute();
        }
        /// <summary>
        /// Aggiustamento dello zoom del diagramma
        /// </summary>
        /// <param name="dsp">Area di disegno</param>
        /// <param name="dispDiagram">Diagramma</param>
        private void AdjustZoomToDiagram(Display dsp, Diagram dispDiagram)
        {
            // Bounding box of every shape, lines and labels included.
            int minMinX = int.MaxValue, maxMaxX = int.MinValue, minMinY = int.MaxValue, maxMaxY = int.MinValue;
            var shapes = dispDiagram.Shapes.ToList();
            Rectangle recRect;
            foreach (var shape in shapes)
            {
                recRect = shape.GetBoundingRectangle(true);
                if (recRect.X < minMinX) minMinX = recRect.X;
                if (recRect.Y < minMinY) minMinY = recRect.Y;
                if (recRect.X + recRect.Width > maxMaxX) maxMaxX = recRect.X + recRect.Width;
                if (recRect.Y + recRect.Height > maxMaxY) maxMaxY = recRect.Y + recRect.Height;
            }
            Rectangle dispRect = new Rectangle(minMinX, minMinY, maxMaxX - minMinX, maxMaxY - minMinY);
            // Zoom is first set high, and EnsureVisible then lowers it until the shapes fit. The
            // final step removes two fifths as a margin, for example 100 - (100/5)*2 = 60 with
            // integer division.
            dsp.ZoomLevel = 400;
            // ElementAt(0) requires the diagram to hold at least one shape.
            dsp.EnsureVisible(dispDiagram.Shapes.ElementAt(0));
            dsp.EnsureVisible(dispRect);
            dsp.ZoomLevel = dsp.ZoomLevel - ((dsp.ZoomLevel / 5) * 2);
        }

        /// <summary>
        /// Layouting in stile attrattivo/repulsivo delle tabelle inserite sul diagram
        /// </summary>
        public void PerformTableLayouting(List<TableModel> tableContainer)
        {
            var layouter = new RepulsionLayouter(Project);
            layouter.SpringRate = 10;
            layouter.Repulsion = 40;
            layouter.RepulsionRange = 510;
            // Zero friction and ten steps give a short, fixed amount of movement.
            layouter.Friction = 0;
            layouter.Mass = 1200;
            layouter.AllShapes = TableDiagram.Shapes;
            layouter.Shapes = TableDiagram.Shapes;
            layouter.Prepare();
            layouter.Execute(10);

            // Keeps the layout inside a 50 unit left and top margin and 100 less than the diagram
            // width and height.
            layouter.Fit(_defaultTableHeightOffset, _defaultTableHeightOffset, TableDiagram.Width - 100, TableDiagram.Height - 100);

            //Dopo il layouting le nuove posizioni vengono salvate all'interno dei modelli su cui è stato "ricostruito"
            //il diagram
            foreach (var tabModel in tableContainer)
            {
                // Each model must match exactly one shape tagged with its name, and must already
                // hold placement information from DrawTable. Only the location is written back;
                // the stored size is kept.
                Shape shape = TableDiagram.Shapes.Single(t => (string)t.Tag == tabModel.Name);
                tabModel.ShapePlacementInfo.Location = new Point(shape.X, shape.Y);
            }

        }

        /// <summary>
        /// Inserimento diagramma nell'area di disegno e successivo settaggio dello zoom
        /// </summary>
        /// <param name="adjustZoom">In caso positivo lo zoom verrà riaggiustato</param>
        public void AssignTableDiagram(bool adjustZoom)
        {
            TableDisplay.Diagram = TableDiagram;
            if (adjustZoom)
                AdjustZoomToDiagram(TableDisplay, TableDiagram);
        }

        /// <summary>
        /// Chiamata al pannello di layouting, visualizzato in sovrapposizione alla mainForm principale
        /// </summary>
        /// <param name="owner">Finestra principale (MainForm)</param>
        public void PopupLayouter(Form owner)
        {
            var lm = new LayoutDialog
                      {
                          Project = Project,
                          Diagram = TableDiagram,
                          SelectedShapes = TableDiagram.Shapes.Where(t => t.GetType() != typeof(Label))
                      };
            lm.Show(owner);
        }
        /// <summary>
        /// Assegnazione del diagramma al repository nel caso di rimozione dello stesso
        /// </summary>
        public void AssignTableRepositoryIfNecessary()
        {
            // Reinserts the whole diagram only when it is no longer in the repository, avoiding a
            // second insert.
            if (!Project.Repository.GetDiagrams().Contains(TableDiagram))
                Repository.InsertAll(TableDiagram);
        }

        #endregion

        #region intrapreter e filtri di shapes

        /// <summary>
        /// Get della relazione da una tabella in base alla linea di relazione inserita come parametro
        /// sotto forma di RectangularLine
        /// </summary>
        /// <param name="line">RectangularLine di ingresso</param>
        /// <param name="tablesContainer">Tabelle in elaborazione</param>
        /// <returns>Risultato</returns>
        public DbRelationship GetDBRelByRelationshipLine(RectangularLine line, List<TableModel> tablesContainer)
        {
            var tag = (string)line.Tag;
            // Drops the suffix before splitting, so "A|BR" yields A and B.
            var tags = tag.Remove(tag.Length - 1).Split('|');

            return GetRelationshipByTables(tablesContainer, tags[0], tags[1]);
        }

        /// <summary>
        /// Metodo lento per il calcolo del punto esatto di una linea, utilizzato perchè i più performanti non restituivano
        /// i risultati sperati e si è voluto avere un punto preciso nel centro della linea
        /// </summary>
        /// <param name="fk">Linea di ingresso</param>
        /// <returns>Punto centrale</returns>
        private Point GetLineApproximateMiddleConnectionPoint(RectangularLine fk)
        {
            Rectangle rect = fk.GetBoundingRectangle(true);
            var left = rect.X;
            var top = rect.Y;
            var right = left + rect.Width;
            var bottom = top + rect.Height;

            Point pt = new Point();
            for (var y = top; y <= bottom; y++)
            {
                Point guessPoint = new Point((left + right) / 2, y);
                if (!fk.ContainsPoint(guessPoint.X, guessPoint.Y)) continue;
                pt = guessPoint;
                break;
            }

            return pt;
        }


        /// <summary>
        /// Metodo di intercetion per tabella inserita come value, la tabella inserita nella key.
        /// 
        /// In questo caso il DbRelationship generato nel model ha un campo RefTable che corrisponde alle FK, il metodo torna la
        /// FK per la tabella che sta referenziando l'elemento inserito come parametro tab2 con la tabella in position di value in tab1
        /// 
        /// </summary>
        /// <param name="tables">Tabelle in elaborazione</param>
        /// <param name="tab1">Tabella 1 di verifica (value)</param>
        /// <param name="tab2">Tabella 2 di verifica (referenziata)</param>
        /// <returns>Relazione categorizzata del metamodel, formato interno utilizzato dalla tabella</returns>
        private DbRelationship GetRelationshipByTables(IEnumerable<TableModel> tables, string tab1, string tab2)
        {
            // Single throws when tab1 is missing or duplicated in the list. First throws when tab1
            // has no reference to tab2, and picks the first one when there are several.
            var table = tables.Single(t => t.Name == tab1);
            return table.References.Where(t => t.RefTable == tab2).First();
        }

        /// <summary>
        /// Ricava la collezione delle tabelle in relazione con il contentitore
        /// KEY         (<<es. Attributi tab1>>) | Value
        /// REF_CONST   (<<es. Attributi tab2>) | REF_CONST
        /// </summary>
        /// <returns>Lista di tuples di tabelle in relazione</returns>
        private IEnumerable<Tuple<string, string>> GetLinkedTables(List<TableModel> tables)
        {
            List<Tuple<string, string>> tableKvp = new List<Tuple<string, string>>();
            foreach (var parentTable in tables)
            {
                var foreignKeys = parentTable.MetaData.ForeignKeys.Where(t => t.IsParent).ToList();
                if (!foreignKeys.Any()) continue; //Se non ha fk in direzione parent proseguiamo

                // One tuple is added per parent foreign key, so two foreign keys between the same
                // pair of tables produce two lines and two labels with identical tags. That is why
                // the label and line lookups below count matches before calling Single.
                foreach (var fk in foreignKeys.Where(fk => tables.SingleOrDefault(t => t.Name == fk.Reference.TableName) != null))
                {
                    if (parentTable.Name != fk.Reference.TableName) tableKvp.Add(new Tuple<string, string>(parentTable.Name, fk.Reference.TableName));

                    // Side effect: a default ManyToOne relationship with Generate set to true is
                    // added to the model for each foreign key not already listed by owner, table
                    // and key name. Self-references get a relationship here but no tuple above, so
                    // they are never drawn.
                    if (!parentTable.References.Any(t => t.RefOwner == fk.Reference.Owner && t.RefTable == fk.Reference.TableName && t.NameOfRepresentingFK == fk.Name))
                    {
                        parentTable.References.Add(new DbRelationship
                                                   {
                                                       RefOwner = fk.Reference.Owner,
                                                       RefTable = fk.Reference.TableName,
                                                       RelType = DbRelationshipType.ManyToOne,
                                                       OriginalTable = parentTable.Name,
                                                       Generate = true,
                                                       GenerateInverse = false,
                                                       CascadeStyleDirect = DbCascadeStyle.None,
                                                       CascadeStyleInverse = DbCascadeStyle.None,
                                                       LazyLoadingDirect = true,
                                                       LazyLoadingInverse = false,
                                                       NullableDirect = false,
                                                       NameOfRepresentingFK = fk.Name
                                                   });
                    }
                }

            }
            return tableKvp;
        }
        /// <summary>
        /// Get della relazione partendo da una label impostata come parametro
        /// </summary>
        /// <param name="label">Label di ingresso</param>
        /// <returns>Relazione associata</returns>
        public Shape GetRelationshipByLabel(Label label)
        {
            var tag = (string)label.Tag;
            var existRelInserted = TableDiagram.Shapes.Count(t => (string)t.Tag == tag.Remove(tag.Length - 1) + "R");
            // Two or more lines share this tag when two foreign keys link the same tables. Null is
            // returned because Single would throw.
            if (existRelInserted > 1) return null; // Esistono già due label (Forse ancora da spostare) ritorniamo il null
            return TableDiagram.Shapes.Single(t => (string)t.Tag == tag.Remove(tag.Length - 1) + "R"); //Set label a destra
        }
        /// <summary>
        /// Genera tutte le linee inserite associate ad una tabella
        /// </summary>
        /// <param name="selectedEntity">Entità di riferimento</param>
        /// <returns>Lista di Shapes corrispondenti ad un Range logico collegato alla selectedEntity di partenza</returns>
        internal List<Shape> GetLinkedShapes(EntitySymbol selectedEntity)
        {
            List<Shape> result = new List<Shape>();
            var selectedShapes = GetRelationshipsByEntity(selectedEntity);
            result.AddRange(selectedShapes);
            result.AddRange(GetRelationshipLabelsByEntity(selectedEntity));
            foreach (var selectedShape in selectedShapes)
                result.AddRange(GetEntitiesByRelationship(selectedShape).Excluding(selectedEntity));
            return result;
        }

        /// <summary>
        /// Calcolo se posizionare la label a sinistra o a destra della relazione
        /// </summary>
        /// <param name="fk">Riferimento alla relazione</param>
        /// <param name="tablesContainer">Tabelle in elaborazione</param>
        /// <returns>Enumeratore di label direction</returns>
        private LabelDirection GetLabelDirectionByRelationshipEntities(RectangularLine fk, IEnumerable<TableModel> tablesContainer)
        {
            var ents = GetEntitiesByRelationship(fk);
            var TablesEntities = tablesContainer.Where(t => ents.Select(ta => ta.Tag).Contains(t.Name)).ToList();
            // The "many" side is the table holding a parent foreign key to the other. The "one"
            // side is the table holding the child key, or else the remaining table. X comes from
            // the stored placement, not the live shape, so it reflects the last DrawTable or
            // PerformTableLayouting.
            var ManyEntity = TablesEntities.FirstOrDefault(k => k.MetaData.ForeignKeys.Any(l => l.IsParent && TablesEntities.Select(i => i.Name).Contains(l.Reference.TableName)));
            var OneEntity = TablesEntities.FirstOrDefault(k => k.MetaData.ForeignKeys.Any(l => l.IsParent == false && TablesEntities.Select(i => i.Name).Contains(l.Reference.TableName)));
            if (OneEntity == null) OneEntity = TablesEntities.Single(t => t.Name != ManyEntity.Name);

            var oneX = OneEntity.ShapePlacementInfo.Location.X;
            var manyX = ManyEntity.ShapePlacementInfo.Location.X;

            // The one side lying left of the many side gives Left. Equal X positions also give
            // Left.
            if (oneX < manyX)
                return LabelDirection.Left;

            if (manyX < oneX)
                return LabelDirection.Right;

            return LabelDirection.Left;

        }

        /// <summary>
        /// Get delle tabelle associate ad un line di relazione
        /// </summary>
        /// <param name="selectedEntity">Relazione</param>
        /// <returns>Lista di entitySymbol</returns>
        private List<EntitySymbol> GetEntitiesByRelationship(RectangularLine selectedEntity)
        {
            var entities = GetAllEntities();

            var tagLength = ((string)selectedEntity.Tag).Length;
            // Matches tables whose tag equals either name in the line tag.
            return entities.Where(t => ((string)selectedEntity.Tag).Substring(0, tagLength - 1).Split('|').Contains((string)t.Tag)).ToList();
        }
        /// <summary>
        /// Ricerca di tutte le relazioni associate ad una tabella
        /// </summary>
        /// <param name="entity">Riferimento tabella</param>
        /// <returns>Lista di relazioni</returns>
        public List<RectangularLine> GetRelationshipsByEntity(EntitySymbol entity)
        {
            var relationships = GetAllRelationships();
            // Returns lines where the table is either the source or the target.
            return relationships.Where(shape => ((string)shape.Tag).Substring(0, ((string)shape.Tag).Length - 1).Split('|').Contains((string)entity.Tag)).ToList();
        }
        /// <summary>
        /// Ritorna tutte le relazioni che rappresentano una linea all'interno del diagram
        /// </summary>
        /// <returns>Lista di RectangularLine</returns>
        private List<RectangularLine> GetAllRelationships()
        {
            // Exact type comparison, so shapes derived from RectangularLine are not returned. The
            // same applies to the entity and label filters.
            return TableDiagram.Shapes.Where(t => t.GetType() == typeof(RectangularLine)).Cast<RectangularLine>().ToList();
        }
        /// <summary>
        /// Ritorna tutte le entità che rappresentano un contentitore all'interno del diagram
        /// </summary>
        /// <returns>Lista di EntitySymbols</returns>
        public List<EntitySymbol> GetAllEntities()
        {
            return TableDiagram.Shapes.Where(t => t.GetType() == typeof(EntitySymbol)).Cast<EntitySymbol>().ToList();
        }

        /// <summary>
        /// Ricerca di tutte le labels associate ad una tabella
        /// </summary>
        /// <param name="entity">Riferimento tabella</param>
        /// <returns>Lista di label</returns>
        public List<Label> GetRelationshipLabelsByEntity(EntitySymbol entity)
        {
            var labels = GetAllLabels();
            // Matches labels where the table is either the source or the target.
            return labels.Where(shape => shape.Tag.ToString().Substring(0, shape.Tag.ToString().Length - 1).Split('|').Contains((string)entity.Tag)).ToList();
        }
        /// <summary>
        /// Ritorna tutte le label che rappresentano il testo all'interno del diagram
        /// </summary>
        /// <returns>Lista di Label</returns>
        private List<Label> GetAllLabels()
        {
            return TableDiagram.Shapes.Where(t => t.GetType() == typeof(Label)).Cast<Label>().ToList();
        }

        #endregion

        #region Metodi di supporto

        /// <summary>
        /// Inserimento di più colonne su di un EntitySymbol
        /// </summary>
        /// <param name="et">EntitySymbol di riferimento</param>
        /// <param name="metadati">Metadati</param>
        /// <param name="maxWidth">Larghezza della tabella, determina la quantità di spazio occupato</param>
        private void AddcolumnsToEntitySymbol(EntitySymbol et, MetaDataTable metadati, out int maxWidth)
        {
            // The header is measured with the bold base font 3 points larger. This requires
            // SetDefaultShapes to have run first.
            using (Font headerFont = new Font(baseEntityFont.FontFamily, baseEntityFont.Size + 3))
                maxWidth = TextRenderer.MeasureText(metadati.Name, headerFont).Width;

            var strings = metadati.Columns.Select(t => t.Name);
            foreach (var s in strings)
            {
                et.AddColumn(s);
                // Width keeps the largest of the header and every column name.
                maxWidth = TextRenderer.MeasureText(s, baseEntityFont).Width > maxWidth ? TextRenderer.MeasureText(s, baseEntityFont).Width : maxWidth;
            }
        }

        internal static List<EntitySymbol> GetOnlyEntities(List<Shape> shapes)
        {
            return shapes.Where(shape => shape.GetType() == typeof(EntitySymbol)).Cast<EntitySymbol>().ToList();
        }

        internal static List<RectangularLine> GetOnlyRelationships(List<Shape> shapes)
        {
            return shapes.Where(shape => shape.GetType() == typeof(RectangularLine)).Cast<RectangularLine>().ToList();
        }

        internal static List<Label> GetOnlyLabels(List<Shape> shapes)
        {
            return shapes.Where(shape => shape.GetType() == typeof(Label)).Cast<Label>().ToList();
        }
        #endregion


    }
}
