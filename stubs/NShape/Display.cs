// Stand-in for NShape (Dataweb.NShape.WinFormsUI): the Display control that draws a diagram at its
// zoom level and lets the user select, move, rename and delete shapes, and the layout dialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dataweb.NShape.Controllers;
using Dataweb.NShape.Layouters;
using Dataweb.NShape.SoftwareArchitectureShapes;

namespace Dataweb.NShape.WinFormsUI
{
    public class Display : ScrollableControl
    {
        private readonly List<Shape> selectedShapes = new List<Shape>();
        private readonly TextBox captionEditor = new TextBox { Visible = false };
        private Diagram diagram;
        private int zoomLevel = 100;
        private Point? dragStart;
        private bool dragged;
        private EntitySymbol editedEntity;

        public Display()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            SetStyle(ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
            Controls.Add(captionEditor);
            captionEditor.KeyDown += CaptionEditorKeyDown;
            captionEditor.Leave += (sender, e) => EndCaptionEdit(true);
        }

        /// <summary>Raised whenever the selection changes.</summary>
        public event EventHandler ShapesSelected;

        /// <summary>Raised after the user deleted the selected shapes.</summary>
        public event EventHandler<DiagramPresenterShapesEventArgs> ShapesRemoved;

        /// <summary>
        /// BackColorGradient, GridColor, GridSize and SnapToGrid are only stored in this stub.
        /// OnPaint draws neither a gradient nor a grid, and dragging does not snap. NShape's
        /// Display uses these properties for its background, its grid and snapping.
        /// </summary>
        public Color BackColorGradient { get; set; }

        public Color GridColor { get; set; }

        public int GridSize { get; set; }

        public bool SnapToGrid { get; set; }

        public object PropertyController { get; set; }

        public Color SelectionHilightColor { get; set; }

        public Color SelectionInactiveColor { get; set; }

        public Color SelectionInteriorColor { get; set; }

        public Color SelectionNormalColor { get; set; }

        public Color ToolPreviewBackColor { get; set; }

        public Color ToolPreviewColor { get; set; }

        public DiagramSetController DiagramSetController { get; set; }

        public Diagram Diagram
        {
            get { return diagram; }
            set
            {
                diagram = value;
                selectedShapes.Clear();
                UpdateScrollSize();
                Invalidate();
            }
        }

        public int ZoomLevel
        {
            get { return zoomLevel; }
            set
            {
                Point center = ToDiagram(new Point(ClientSize.Width / 2, ClientSize.Height / 2));
                zoomLevel = Math.Max(1, value);
                UpdateScrollSize();
                CenterOn(center);
            }
        }

        public ShapeCollection SelectedShapes
        {
            get { return new ShapeCollection(selectedShapes); }
        }

        /// <summary>Shows no diagram.</summary>
        public void Clear()
        {
            Diagram = null;
        }

        public void SelectShape(Shape shape, bool addToSelection)
        {
            SelectShapes(new[] { shape }, addToSelection);
        }

        public void SelectShapes(IEnumerable<Shape> shapes, bool addToSelection)
        {
            if (!addToSelection)
                selectedShapes.Clear();
            selectedShapes.AddRange(shapes.Where(s => !selectedShapes.Contains(s)).ToList());
            SelectionChanged();
        }

        public void UnselectShape(Shape shape)
        {
            selectedShapes.Remove(shape);
            SelectionChanged();
        }

        public void UnselectAll()
        {
            selectedShapes.Clear();
            SelectionChanged();
        }

        public void ControlToDiagram(int controlX, int controlY, out int diagramX, out int diagramY)
        {
            diagramX = (controlX - AutoScrollPosition.X) * 100 / zoomLevel;
            diagramY = (controlY - AutoScrollPosition.Y) * 100 / zoomLevel;
        }

        public void EnsureVisible(Shape shape)
        {
            EnsureVisible(shape.GetBoundingRectangle(false));
        }

        /// <summary>Lowers the zoom until the area fits and scrolls it into view.</summary>
        public void EnsureVisible(Rectangle area)
        {
            if (area.Width * zoomLevel / 100 > ClientSize.Width || area.Height * zoomLevel / 100 > ClientSize.Height)
                ZoomLevel = Math.Min(zoomLevel, Math.Min(ClientSize.Width * 100 / Math.Max(1, area.Width), ClientSize.Height * 100 / Math.Max(1, area.Height)));
            CenterOn(new Point(area.X + area.Width / 2, area.Y + area.Height / 2));
        }

        /// <summary>Scrolls the diagram point to the middle of the control.</summary>
        private void CenterOn(Point diagramPoint)
        {
            AutoScrollPosition = new Point(Math.Max(0, diagramPoint.X * zoomLevel / 100 - ClientSize.Width / 2), Math.Max(0, diagramPoint.Y * zoomLevel / 100 - ClientSize.Height / 2));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (diagram == null)
                return;
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            e.Graphics.ScaleTransform(zoomLevel / 100f, zoomLevel / 100f);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (Shape shape in diagram.Shapes.BottomUp)
            {
                shape.Draw(e.Graphics);
                if (selectedShapes.Contains(shape))
                    using (Pen pen = new Pen(SelectionHilightColor, 200f / zoomLevel))
                    {
                        Rectangle bounds = shape.GetBoundingRectangle(false);
                        bounds.Inflate(3, 3);
                        e.Graphics.DrawRectangle(pen, bounds);
                    }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (diagram == null || e.Button != MouseButtons.Left)
                return;
            Shape hit = ShapeAt(e.Location);
            if (hit == null)
            {
                if (selectedShapes.Count > 0 && ModifierKeys != Keys.Control)
                    UnselectAll();
                return;
            }
            if (ModifierKeys == Keys.Control)
            {
                if (selectedShapes.Contains(hit))
                    UnselectShape(hit);
                else
                    SelectShape(hit, true);
            }
            else if (!selectedShapes.Contains(hit))
                SelectShape(hit, false);
            if (hit is EntitySymbol && selectedShapes.Contains(hit))
            {
                dragStart = ToDiagram(e.Location);
                dragged = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragStart == null)
                return;
            Point position = ToDiagram(e.Location);
            foreach (EntitySymbol entity in selectedShapes.OfType<EntitySymbol>())
            {
                entity.X += position.X - dragStart.Value.X;
                entity.Y += position.Y - dragStart.Value.Y;
            }
            dragged |= position != dragStart.Value;
            dragStart = position;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragStart != null && dragged)
                Repository?.Update(selectedShapes.OfType<EntitySymbol>().ToList());
            dragStart = null;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            editedEntity = diagram == null ? null : ShapeAt(e.Location) as EntitySymbol;
            if (editedEntity == null)
                return;
            Rectangle caption = editedEntity.CaptionBounds;
            captionEditor.Bounds = new Rectangle(caption.X * zoomLevel / 100 + AutoScrollPosition.X, caption.Y * zoomLevel / 100 + AutoScrollPosition.Y,
                Math.Max(80, caption.Width * zoomLevel / 100), captionEditor.PreferredHeight);
            captionEditor.Text = editedEntity.Text;
            captionEditor.Visible = true;
            captionEditor.Focus();
            captionEditor.SelectAll();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.KeyCode != Keys.Delete || diagram == null || selectedShapes.Count == 0)
                return;
            List<Shape> removed = selectedShapes.ToList();
            foreach (Shape shape in removed)
                diagram.Shapes.Remove(shape);
            Repository?.Delete(removed);
            selectedShapes.Clear();
            ShapesRemoved?.Invoke(this, new DiagramPresenterShapesEventArgs(removed));
            SelectionChanged();
        }

        /// <summary>Ctrl and the mouse wheel zoom in and out.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (ModifierKeys == Keys.Control)
                ZoomLevel = Math.Max(10, zoomLevel + Math.Sign(e.Delta) * 10);
            else
                base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Delete || base.IsInputKey(keyData);
        }

        private Advanced.CachedRepository Repository
        {
            get { return DiagramSetController?.Project?.Repository; }
        }

        private void CaptionEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                EndCaptionEdit(e.KeyCode == Keys.Return);
                e.Handled = e.SuppressKeyPress = true;
            }
        }

        private void EndCaptionEdit(bool commit)
        {
            EntitySymbol entity = editedEntity;
            editedEntity = null;
            captionEditor.Visible = false;
            if (entity == null || !commit || captionEditor.Text == entity.Text || captionEditor.Text.Length == 0)
                return;
            entity.Text = captionEditor.Text;
            Repository?.Update(entity);
            Invalidate();
        }

        private Shape ShapeAt(Point controlPoint)
        {
            Point point = ToDiagram(controlPoint);
            int range = Math.Max(2, 400 / zoomLevel);
            return diagram.Shapes.BottomUp.Reverse().FirstOrDefault(s => s.HitTest(point.X, point.Y, range));
        }

        private Point ToDiagram(Point controlPoint)
        {
            int x, y;
            ControlToDiagram(controlPoint.X, controlPoint.Y, out x, out y);
            return new Point(x, y);
        }

        private void SelectionChanged()
        {
            Invalidate();
            ShapesSelected?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateScrollSize()
        {
            AutoScrollMinSize = diagram == null ? Size.Empty : new Size(diagram.Width * zoomLevel / 100, diagram.Height * zoomLevel / 100);
        }
    }

    /// <summary>Lays out the given shapes of a diagram with the repulsion layouter.</summary>
    public class LayoutDialog : Form
    {
        public LayoutDialog()
        {
            Text = "Layout";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(220, 70);
            Button layout = new Button { Text = "Repulsion layout", Bounds = new Rectangle(10, 20, 120, 28) };
            Button close = new Button { Text = "Close", Bounds = new Rectangle(140, 20, 70, 28) };
            layout.Click += (sender, e) => RunLayout(SelectedShapes.ToList());
            close.Click += (sender, e) => Close();
            Controls.AddRange(new Control[] { layout, close });
        }

        public Project Project { get; set; }

        public Diagram Diagram { get; set; }

        public IEnumerable<Shape> SelectedShapes { get; set; }

        private void RunLayout(List<Shape> shapes)
        {
            RepulsionLayouter layouter = new RepulsionLayouter(Project) { SpringRate = 10, Repulsion = 40, RepulsionRange = 510, Mass = 1200, AllShapes = Diagram.Shapes, Shapes = shapes };
            layouter.Prepare();
            layouter.Execute(10);
            layouter.Fit(50, 50, Diagram.Width - 100, Diagram.Height - 100);
            Project.Repository.Update(shapes.OfType<EntitySymbol>().ToList());
            Owner?.Invalidate(true);
        }
    }
}
