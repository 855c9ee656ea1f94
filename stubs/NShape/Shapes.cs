// Stand-in for NShape (Dataweb.NShape): diagrams and their shapes, entities, rectangular lines and
// labels, each able to say its bounds, whether it holds a point, and to draw itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Dataweb.NShape
{
    public enum ControlPointId
    {
        None,
        Reference,
        FirstVertex,
        LastVertex,
        GluePoint
    }

    [Flags]
    public enum ControlPointCapabilities
    {
        None = 0,
        Reference = 1,
        Resize = 2,
        Connect = 4,
        Glue = 8
    }

    public abstract class Shape
    {
        public object Tag { get; set; }

        public virtual int X { get; set; }

        public virtual int Y { get; set; }

        public int ZOrder { get; internal set; }

        public abstract Rectangle GetBoundingRectangle(bool tight);

        public virtual bool ContainsPoint(int x, int y)
        {
            return GetBoundingRectangle(true).Contains(x, y);
        }

        internal virtual bool HitTest(int x, int y, int range)
        {
            return ContainsPoint(x, y);
        }

        internal abstract void Draw(Graphics graphics);
    }

    /// <summary>Shapes of a diagram, kept with their z-order.</summary>
    public class ShapeCollection : IEnumerable<Shape>
    {
        private readonly List<Shape> shapes = new List<Shape>();

        internal ShapeCollection(IEnumerable<Shape> shapes = null)
        {
            if (shapes != null)
                this.shapes.AddRange(shapes);
        }

        public int Count
        {
            get { return shapes.Count; }
        }

        public void Add(Shape shape, int zOrder)
        {
            shape.ZOrder = zOrder;
            shapes.Add(shape);
        }

        public bool Remove(Shape shape)
        {
            return shapes.Remove(shape);
        }

        public void Clear()
        {
            shapes.Clear();
        }

        internal IEnumerable<Shape> BottomUp
        {
            get { return shapes.OrderBy(s => s.ZOrder); }
        }

        public IEnumerator<Shape> GetEnumerator()
        {
            return shapes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Diagram
    {
        public Diagram(string name)
        {
            Name = name;
            Width = 1000;
            Height = 1000;
            Shapes = new ShapeCollection();
        }

        public string Name { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public Color BackgroundGradientColor { get; set; }

        public ShapeCollection Shapes { get; private set; }

        public void Clear()
        {
            Shapes.Clear();
        }
    }

    public class RepositoryShapesEventArgs : EventArgs
    {
        public RepositoryShapesEventArgs(IEnumerable<Shape> shapes)
        {
            Shapes = shapes.ToList();
        }

        public IEnumerable<Shape> Shapes { get; private set; }
    }

    public abstract class Tool
    {
    }

    /// <summary>Selects and moves shapes; the Display does this itself in the stand-in.</summary>
    public class SelectionTool : Tool
    {
    }
}

namespace Dataweb.NShape.SoftwareArchitectureShapes
{
    /// <summary>A box with a caption and a list of column names, centred on X and Y.</summary>
    public class EntitySymbol : Shape
    {
        private readonly List<string> columns = new List<string>();

        internal EntitySymbol(Design design)
        {
            Width = 100;
            Height = 80;
            Text = "";
            ColumnCharacterStyle = design.CharacterStyles["Normal"];
            CaptionCharacterStyle = design.CharacterStyles["Caption"];
            LineStyle = design.LineStyles.Normal;
        }

        public string Text { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public CharacterStyle ColumnCharacterStyle { get; set; }

        public CharacterStyle CaptionCharacterStyle { get; set; }

        public FillStyle FillStyle { get; set; }

        public LineStyle LineStyle { get; set; }

        public void AddColumn(string columnName)
        {
            columns.Add(columnName);
        }

        public override Rectangle GetBoundingRectangle(bool tight)
        {
            return new Rectangle(X - Width / 2, Y - Height / 2, Width, Height);
        }

        internal Rectangle CaptionBounds
        {
            get
            {
                Rectangle bounds = GetBoundingRectangle(true);
                return new Rectangle(bounds.X, bounds.Y, bounds.Width, CaptionCharacterStyle.Font.Height + 8);
            }
        }

        internal override void Draw(Graphics graphics)
        {
            Rectangle bounds = GetBoundingRectangle(true);
            Color baseColor = FillStyle == null ? Color.White : FillStyle.BaseColorStyle.Color;
            Color additionalColor = FillStyle == null || FillStyle.FillMode != FillMode.Gradient ? baseColor : FillStyle.AdditionalColorStyle.Color;
            using (Brush fill = new LinearGradientBrush(new Rectangle(bounds.X, bounds.Y - 1, bounds.Width, bounds.Height + 2), additionalColor, baseColor, LinearGradientMode.Vertical))
                graphics.FillRectangle(fill, bounds);
            using (Pen pen = new Pen(LineStyle.ColorStyle.Color, LineStyle.LineWidth))
            {
                graphics.DrawRectangle(pen, bounds);
                Rectangle caption = CaptionBounds;
                graphics.DrawLine(pen, caption.Left, caption.Bottom, caption.Right, caption.Bottom);
                using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                using (Brush text = new SolidBrush(CaptionCharacterStyle.ColorStyle.Color))
                    graphics.DrawString(Text, CaptionCharacterStyle.Font, text, caption, format);
                float top = caption.Bottom + 4;
                using (Brush text = new SolidBrush(ColumnCharacterStyle.ColorStyle.Color))
                    foreach (string column in columns.TakeWhile(c => top + ColumnCharacterStyle.Font.Height <= bounds.Bottom))
                    {
                        graphics.DrawString(column, ColumnCharacterStyle.Font, text, bounds.X + 6, top);
                        top += ColumnCharacterStyle.Font.Height + 2;
                    }
            }
        }
    }
}

namespace Dataweb.NShape.GeneralShapes
{
    /// <summary>
    /// An orthogonal line between two shapes, from edge to edge: horizontal, vertical, horizontal
    /// when the shapes lie more apart sideways, vertical, horizontal, vertical otherwise.
    /// </summary>
    public class RectangularLine : Shape
    {
        private readonly Dictionary<ControlPointId, float> connectionPoints = new Dictionary<ControlPointId, float>();
        private Shape startShape, endShape;

        public LineStyle LineStyle { get; set; }

        public CapStyle StartCapStyle { get; set; }

        public CapStyle EndCapStyle { get; set; }

        public void Connect(ControlPointId ownPointId, Shape otherShape, ControlPointId otherPointId)
        {
            if (ownPointId == ControlPointId.FirstVertex)
                startShape = otherShape;
            else
                endShape = otherShape;
        }

        /// <summary>Adds a point that keeps its share of the line's length; labels connect to it.</summary>
        public ControlPointId AddConnectionPoint(int x, int y)
        {
            Point[] path = GetPath();
            float best = float.MaxValue, position = 0, walked = 0, length = Length(path);
            for (int i = 1; i < path.Length; i++)
            {
                float segment = Distance(path[i - 1], path[i]);
                for (float s = 0; s <= segment; s++)
                {
                    float distance = Distance(Lerp(path[i - 1], path[i], segment == 0 ? 0 : s / segment), new Point(x, y));
                    if (distance < best)
                    {
                        best = distance;
                        position = length == 0 ? 0 : (walked + s) / length;
                    }
                }
                walked += segment;
            }
            ControlPointId id = (ControlPointId)(100 + connectionPoints.Count);
            connectionPoints.Add(id, position);
            return id;
        }

        /// <summary>
        /// Only the getter is overridden, because the line's place comes from its two connected
        /// shapes. Setting X or Y stores a value that these getters never read, whereas in NShape
        /// moving a line moves its vertices.
        /// </summary>
        public override int X
        {
            get { Rectangle bounds = GetBoundingRectangle(true); return bounds.X + bounds.Width / 2; }
        }

        public override int Y
        {
            get { Rectangle bounds = GetBoundingRectangle(true); return bounds.Y + bounds.Height / 2; }
        }

        public override Rectangle GetBoundingRectangle(bool tight)
        {
            Point[] path = GetPath();
            int left = path.Min(p => p.X), top = path.Min(p => p.Y);
            return new Rectangle(left, top, path.Max(p => p.X) - left, path.Max(p => p.Y) - top);
        }

        public override bool ContainsPoint(int x, int y)
        {
            return HitTest(x, y, Math.Max(1, LineStyle.LineWidth));
        }

        internal override bool HitTest(int x, int y, int range)
        {
            Point[] path = GetPath();
            for (int i = 1; i < path.Length; i++)
            {
                Rectangle segment = Rectangle.FromLTRB(Math.Min(path[i - 1].X, path[i].X), Math.Min(path[i - 1].Y, path[i].Y), Math.Max(path[i - 1].X, path[i].X), Math.Max(path[i - 1].Y, path[i].Y));
                segment.Inflate(range, range);
                if (segment.Contains(x, y))
                    return true;
            }
            return false;
        }

        internal IEnumerable<Shape> ConnectedShapes
        {
            get { return new[] { startShape, endShape }; }
        }

        internal Point GetConnectionPointPosition(ControlPointId id)
        {
            Point[] path = GetPath();
            float rest = connectionPoints[id] * Length(path);
            for (int i = 1; i < path.Length; i++)
            {
                float segment = Distance(path[i - 1], path[i]);
                if (rest <= segment || i == path.Length - 1)
                    return Lerp(path[i - 1], path[i], segment == 0 ? 0 : Math.Min(1, rest / segment));
                rest -= segment;
            }
            return path[0];
        }

        internal Point[] GetPath()
        {
            // Both ends must be connected first. An unconnected end is null here and this line
            // throws, while NShape's lines keep vertices of their own and can exist without
            // connections.
            Rectangle from = startShape.GetBoundingRectangle(true), to = endShape.GetBoundingRectangle(true);
            Point a = Center(from), b = Center(to);
            if (Math.Abs(b.X - a.X) >= Math.Abs(b.Y - a.Y))
            {
                int sx = b.X >= a.X ? from.Right : from.Left, ex = b.X >= a.X ? to.Left : to.Right, mid = (sx + ex) / 2;
                return new[] { new Point(sx, a.Y), new Point(mid, a.Y), new Point(mid, b.Y), new Point(ex, b.Y) };
            }
            int sy = b.Y >= a.Y ? from.Bottom : from.Top, ey = b.Y >= a.Y ? to.Top : to.Bottom, middle = (sy + ey) / 2;
            return new[] { new Point(a.X, sy), new Point(a.X, middle), new Point(b.X, middle), new Point(b.X, ey) };
        }

        internal override void Draw(Graphics graphics)
        {
            Point[] path = GetPath();
            using (Pen pen = new Pen(LineStyle.ColorStyle.Color, LineStyle.LineWidth))
            using (Brush brush = new SolidBrush(LineStyle.ColorStyle.Color))
            {
                graphics.DrawLines(pen, path);
                if (EndCapStyle != null && EndCapStyle.Arrow)
                    DrawArrow(graphics, brush, path[path.Length - 2], path[path.Length - 1]);
                if (StartCapStyle != null && StartCapStyle.Arrow)
                    DrawArrow(graphics, brush, path[1], path[0]);
            }
        }

        private void DrawArrow(Graphics graphics, Brush brush, Point from, Point tip)
        {
            float length = Math.Max(1, Distance(from, tip)), size = 6 + 3 * LineStyle.LineWidth;
            float dx = (tip.X - from.X) / length, dy = (tip.Y - from.Y) / length;
            graphics.FillPolygon(brush, new[]
            {
                new PointF(tip.X, tip.Y),
                new PointF(tip.X - dx * size - dy * size / 2, tip.Y - dy * size + dx * size / 2),
                new PointF(tip.X - dx * size + dy * size / 2, tip.Y - dy * size - dx * size / 2)
            });
        }

        private static Point Center(Rectangle rectangle)
        {
            return new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
        }

        private static float Distance(Point a, Point b)
        {
            return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
        }

        private static Point Lerp(Point a, Point b, float t)
        {
            return new Point((int)Math.Round(a.X + (b.X - a.X) * t), (int)Math.Round(a.Y + (b.Y - a.Y) * t));
        }

        private static float Length(Point[] path)
        {
            float length = 0;
            for (int i = 1; i < path.Length; i++)
                length += Distance(path[i - 1], path[i]);
            return length;
        }
    }

    /// <summary>A text glued to a connection point of a line, centred on it.</summary>
    public class Label : Shape
    {
        private RectangularLine line;
        private ControlPointId linePoint;

        public Label()
        {
            Text = "";
        }

        public string Text { get; set; }

        public CharacterStyle CharacterStyle { get; set; }

        public IEnumerable<ControlPointId> GetControlPointIds(ControlPointCapabilities capabilities)
        {
            // Only the glue point is reported, and asking for Reference or Resize alone gives an
            // empty list. NShape's labels also report their reference and resize points.
            return capabilities.HasFlag(ControlPointCapabilities.Connect) || capabilities.HasFlag(ControlPointCapabilities.Glue)
                ? new[] { ControlPointId.GluePoint } : new ControlPointId[0];
        }

        public void Connect(ControlPointId ownPointId, Shape otherShape, ControlPointId otherPointId)
        {
            // Only a RectangularLine can take a label here, because any other shape makes this
            // cast throw, while NShape can glue a label to other kinds of shape too.
            line = (RectangularLine)otherShape;
            linePoint = otherPointId;
        }

        public override int X
        {
            get { return line == null ? base.X : line.GetConnectionPointPosition(linePoint).X; }
        }

        public override int Y
        {
            get { return line == null ? base.Y : line.GetConnectionPointPosition(linePoint).Y; }
        }

        public override Rectangle GetBoundingRectangle(bool tight)
        {
            Size size = System.Windows.Forms.TextRenderer.MeasureText(Text, CharacterStyle.Font);
            return new Rectangle(X - size.Width / 2, Y - size.Height / 2, size.Width, size.Height);
        }

        internal override void Draw(Graphics graphics)
        {
            using (Brush brush = new SolidBrush(CharacterStyle.ColorStyle.Color))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                graphics.DrawString(Text, CharacterStyle.Font, brush, GetBoundingRectangle(true), format);
        }
    }
}
