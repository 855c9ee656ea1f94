// Stand-in for NShape (Dataweb.NShape): the repository that keeps the project's styles and each
// diagram's shapes, the delete command, the controllers and the layouter.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Dataweb.NShape.Advanced;
using Dataweb.NShape.GeneralShapes;

namespace Dataweb.NShape.Advanced
{
    /// <summary>Keeps what is inserted, updated and deleted, per diagram.</summary>
    public class CachedRepository
    {
        private readonly List<Diagram> diagrams = new List<Diagram>();
        private readonly Dictionary<Diagram, HashSet<Shape>> shapes = new Dictionary<Diagram, HashSet<Shape>>();
        private readonly List<IStyle> styles = new List<IStyle>();

        public event EventHandler<RepositoryShapesEventArgs> ShapesUpdated;

        public string ProjectName { get; set; }

        public object Store { get; set; }

        public int Version { get; set; }

        public IEnumerable<Diagram> GetDiagrams()
        {
            return diagrams;
        }

        /// <summary>
        /// The design argument is ignored and the style is only held in a list. Nothing here ever
        /// reaches Store, while NShape's cached repository writes its changes to the store when
        /// they are saved.
        /// </summary>
        public void Insert(Design design, IStyle style)
        {
            styles.Add(style);
        }

        public void Insert(Shape shape, Diagram diagram)
        {
            ShapesOf(diagram).Add(shape);
        }

        /// <summary>Inserts the diagram with all its shapes.</summary>
        public void InsertAll(Diagram diagram)
        {
            if (!diagrams.Contains(diagram))
                diagrams.Add(diagram);
            ShapesOf(diagram).UnionWith(diagram.Shapes);
        }

        public void Update(Shape shape)
        {
            Update(new[] { shape });
        }

        public void Update(IEnumerable<Shape> updated)
        {
            ShapesUpdated?.Invoke(this, new RepositoryShapesEventArgs(updated));
        }

        public void Delete(IEnumerable<Shape> deleted)
        {
            foreach (HashSet<Shape> set in shapes.Values)
                set.ExceptWith(deleted);
        }

        /// <summary>Deletes the diagram with all its shapes.</summary>
        public void DeleteAll(Diagram diagram)
        {
            diagrams.Remove(diagram);
            shapes.Remove(diagram);
        }

        public int ObtainNewTopZOrder(Diagram diagram)
        {
            return diagram.Shapes.Count == 0 ? 1 : diagram.Shapes.Max(s => s.ZOrder) + 1;
        }

        public int ObtainNewBottomZOrder(Diagram diagram)
        {
            return diagram.Shapes.Count == 0 ? -1 : diagram.Shapes.Min(s => s.ZOrder) - 1;
        }

        private HashSet<Shape> ShapesOf(Diagram diagram)
        {
            HashSet<Shape> set;
            if (!shapes.TryGetValue(diagram, out set))
                shapes.Add(diagram, set = new HashSet<Shape>());
            return set;
        }
    }
}

namespace Dataweb.NShape.Commands
{
    /// <summary>Removes shapes from a diagram and from the repository.</summary>
    public class DeleteShapesCommand
    {
        private readonly CachedRepository repository;
        private readonly Diagram diagram;
        private readonly List<Shape> shapes;

        /// <summary>
        /// withModelObjects is ignored because this stub has no model objects, unlike NShape, where
        /// true also deletes the model objects of the shapes.
        /// </summary>
        public DeleteShapesCommand(CachedRepository repository, Diagram diagram, IEnumerable<Shape> shapes, bool withModelObjects)
        {
            this.repository = repository;
            this.diagram = diagram;
            this.shapes = shapes.ToList();
        }

        public void Execute()
        {
            foreach (Shape shape in shapes)
                diagram.Shapes.Remove(shape);
            repository.Delete(shapes);
        }
    }
}

namespace Dataweb.NShape.Controllers
{
    public class DiagramSetController
    {
        public Project Project { get; set; }

        public Tool ActiveTool { get; set; }
    }

    public class ToolSetController
    {
        private readonly List<Tool> tools = new List<Tool>();

        public DiagramSetController DiagramSetController { get; set; }

        public Tool DefaultTool { get; private set; }

        public Tool SelectedTool { get; set; }

        public void Clear()
        {
            tools.Clear();
            DefaultTool = SelectedTool = null;
        }

        public void AddTool(Tool tool, bool isDefaultTool)
        {
            tools.Add(tool);
            if (isDefaultTool)
                DefaultTool = tool;
        }
    }

    public class DiagramPresenterShapesEventArgs : EventArgs
    {
        public DiagramPresenterShapesEventArgs(IEnumerable<Shape> shapes)
        {
            Shapes = shapes.ToList();
        }

        public IEnumerable<Shape> Shapes { get; private set; }
    }
}

namespace Dataweb.NShape.WinFormsUI
{
    using Dataweb.NShape.Controllers;

    /// <summary>Lists a tool set in a ListView; the program keeps that list hidden.</summary>
    public class ToolSetListViewPresenter : Component
    {
        public ToolSetListViewPresenter(IContainer container)
        {
            container.Add(this);
        }

        public bool HideDeniedMenuItems { get; set; }

        /// <summary>
        /// The ListView is only held here and nothing ever fills it, while NShape's presenter lists
        /// the tools of its ToolSetController in it.
        /// </summary>
        public ListView ListView { get; set; }

        public bool ShowDefaultContextMenu { get; set; }

        public ToolSetController ToolSetController { get; set; }
    }
}

namespace Dataweb.NShape.Layouters
{
    using Label = Dataweb.NShape.GeneralShapes.Label;

    /// <summary>
    /// Pushes the shapes apart while they are nearer than RepulsionRange and pulls shapes joined by a
    /// line together beyond it; Fit then moves and scales the positions into the given bounds.
    /// Only shapes that are not lines or labels move.
    /// </summary>
    public class RepulsionLayouter
    {
        private const float TimeStep = 0.5f;
        private List<Shape> moving;
        private List<Tuple<Shape, Shape>> springs;
        private Dictionary<Shape, float[]> velocities;

        public RepulsionLayouter(Project project)
        {
        }

        public int SpringRate { get; set; }

        public int Repulsion { get; set; }

        public int RepulsionRange { get; set; }

        public int Friction { get; set; }

        public int Mass { get; set; }

        public IEnumerable<Shape> AllShapes { get; set; }

        public IEnumerable<Shape> Shapes { get; set; }

        public void Prepare()
        {
            moving = Shapes.Where(s => !(s is RectangularLine) && !(s is Label)).ToList();
            springs = AllShapes.OfType<RectangularLine>().Select(l => l.ConnectedShapes.ToList())
                .Where(ends => ends.All(moving.Contains)).Select(ends => Tuple.Create(ends[0], ends[1])).ToList();
            velocities = moving.ToDictionary(s => s, s => new float[2]);
        }

        public void Execute(int steps)
        {
            for (int step = 0; step < steps; step++)
            {
                Dictionary<Shape, float[]> forces = moving.ToDictionary(s => s, s => new float[2]);
                for (int i = 0; i < moving.Count; i++)
                    for (int j = i + 1; j < moving.Count; j++)
                    {
                        float dx = moving[j].X - moving[i].X, dy = moving[j].Y - moving[i].Y, distance = (float)Math.Sqrt(dx * dx + dy * dy);
                        if (distance < 1)
                        {
                            double angle = 2 * Math.PI * j / moving.Count;
                            dx = (float)Math.Cos(angle);
                            dy = (float)Math.Sin(angle);
                            distance = 1;
                        }
                        float force = distance < RepulsionRange ? -Repulsion * (RepulsionRange - distance) : 0;
                        if (springs.Any(s => (s.Item1 == moving[i] && s.Item2 == moving[j]) || (s.Item1 == moving[j] && s.Item2 == moving[i])))
                            force += distance > RepulsionRange ? SpringRate * (distance - RepulsionRange) : 0;
                        Push(forces[moving[i]], dx / distance * force, dy / distance * force);
                        Push(forces[moving[j]], -dx / distance * force, -dy / distance * force);
                    }
                foreach (Shape shape in moving)
                {
                    float[] velocity = velocities[shape];
                    for (int axis = 0; axis < 2; axis++)
                        velocity[axis] = (velocity[axis] + forces[shape][axis] / Math.Max(1, Mass) * TimeStep) * (100 - Friction) / 100f;
                    shape.X += (int)(velocity[0] * TimeStep);
                    shape.Y += (int)(velocity[1] * TimeStep);
                }
            }
        }

        public void Fit(int x, int y, int width, int height)
        {
            if (moving.Count == 0)
                return;
            int left = moving.Min(s => s.GetBoundingRectangle(true).Left), top = moving.Min(s => s.GetBoundingRectangle(true).Top);
            int right = moving.Max(s => s.GetBoundingRectangle(true).Right), bottom = moving.Max(s => s.GetBoundingRectangle(true).Bottom);
            float scale = Math.Min(1f, Math.Min(width / (float)Math.Max(1, right - left), height / (float)Math.Max(1, bottom - top)));
            int offsetX = left < x ? x - left : right > x + width ? x + width - right : 0;
            int offsetY = top < y ? y - top : bottom > y + height ? y + height - bottom : 0;
            foreach (Shape shape in moving)
            {
                shape.X = scale < 1 ? x + (int)((shape.X - left) * scale) : shape.X + offsetX;
                shape.Y = scale < 1 ? y + (int)((shape.Y - top) * scale) : shape.Y + offsetY;
            }
        }

        private static void Push(float[] force, float x, float y)
        {
            force[0] += x;
            force[1] += y;
        }
    }
}
