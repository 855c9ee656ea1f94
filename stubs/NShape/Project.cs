// Stand-in for NShape (Dataweb.NShape), the diagramming library, which no registry reached here
// serves: a project with its design (styles) and shape types, kept in a repository.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Dataweb.NShape.Advanced;
using Dataweb.NShape.GeneralShapes;
using Dataweb.NShape.SoftwareArchitectureShapes;

namespace Dataweb.NShape
{
    public enum StandardRole
    {
        Administrator,
        Designer,
        Operator,
        Guest
    }

    public class RoleBasedSecurityManager
    {
        public StandardRole CurrentRole { get; set; }

        public string CurrentRoleName { get; set; }
    }

    /// <summary>A named shape type of a loaded library; its instances take the design's default styles.</summary>
    public class ShapeType
    {
        private readonly Project project;
        private readonly Func<Design, Shape> create;

        internal ShapeType(string name, Project project, Func<Design, Shape> create)
        {
            Name = name;
            this.project = project;
            this.create = create;
        }

        public string Name { get; private set; }

        public Shape CreateInstance()
        {
            return create(project.Design);
        }
    }

    public class ShapeTypeCollection : IEnumerable<ShapeType>
    {
        private readonly Dictionary<string, ShapeType> types = new Dictionary<string, ShapeType>();

        public ShapeType this[string name]
        {
            get { return types[name]; }
        }

        internal void Add(ShapeType type)
        {
            types[type.Name] = type;
        }

        public IEnumerator<ShapeType> GetEnumerator()
        {
            return types.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The diagrams' project: libraries of shape types, the design and the repository.</summary>
    public class Project : Component
    {
        public Project(IContainer container)
        {
            container.Add(this);
            ShapeTypes = new ShapeTypeCollection();
        }

        public bool AutoGenerateTemplates { get; set; }

        public string Description { get; set; }

        public IList<string> LibrarySearchPaths { get; set; }

        public string Name { get; set; }

        public CachedRepository Repository { get; set; }

        public RoleBasedSecurityManager SecurityManager { get; set; }

        public Design Design { get; private set; }

        public ShapeTypeCollection ShapeTypes { get; private set; }

        /// <summary>Makes the shape types of a library available by name.</summary>
        public void AddLibraryByName(string libraryName, bool unloadOnClose)
        {
            // Only these two library names are known, and unloadOnClose and LibrarySearchPaths are
            // ignored. Each name adds just the shape types listed, whereas NShape loads the named
            // library assembly and registers every shape type it contains.
            switch (libraryName)
            {
                case "Dataweb.NShape.GeneralShapes":
                    ShapeTypes.Add(new ShapeType("RectangularLine", this, design => new RectangularLine { LineStyle = design.LineStyles.Normal }));
                    ShapeTypes.Add(new ShapeType("Label", this, design => new Label { CharacterStyle = design.CharacterStyles["Normal"] }));
                    break;
                case "Dataweb.NShape.SoftwareArchitectureShapes":
                    ShapeTypes.Add(new ShapeType("Entity", this, design => new EntitySymbol(design)));
                    break;
                default:
                    throw new ArgumentException("Unknown library " + libraryName);
            }
        }

        /// <summary>Creates the project's design with its default styles.</summary>
        public void Create()
        {
            // Only a fresh design with fixed styles is built here and Repository is left
            // untouched, unlike NShape, where Create also creates the project in its repository.
            Design = new Design();
        }
    }

    public interface IStyle
    {
        string Name { get; }
    }

    public abstract class Style : IStyle
    {
        protected Style(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class ColorStyle : Style
    {
        public ColorStyle(string name, Color color) : base(name)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public enum FillMode
    {
        Solid,
        Gradient
    }

    public class FillStyle : Style
    {
        public FillStyle(string name, ColorStyle baseColorStyle, ColorStyle additionalColorStyle) : base(name)
        {
            BaseColorStyle = baseColorStyle;
            AdditionalColorStyle = additionalColorStyle;
        }

        public ColorStyle BaseColorStyle { get; set; }

        public ColorStyle AdditionalColorStyle { get; set; }

        public FillMode FillMode { get; set; }
    }

    public class CharacterStyle : Style
    {
        private Font font;

        public CharacterStyle(string name, float sizeInPoints, ColorStyle colorStyle) : this(name, sizeInPoints, colorStyle, FontStyle.Regular)
        {
        }

        internal CharacterStyle(string name, float sizeInPoints, ColorStyle colorStyle, FontStyle fontStyle) : base(name)
        {
            SizeInPoints = sizeInPoints;
            ColorStyle = colorStyle;
            FontFamily = FontFamily.GenericSansSerif;
            FontStyle = fontStyle;
        }

        public FontFamily FontFamily { get; private set; }

        public float SizeInPoints { get; private set; }

        public FontStyle FontStyle { get; private set; }

        public ColorStyle ColorStyle { get; private set; }

        internal Font Font
        {
            get { return font ?? (font = new Font(FontFamily, SizeInPoints, FontStyle)); }
        }
    }

    public class LineStyle : Style
    {
        public LineStyle(string name, int lineWidth, ColorStyle colorStyle) : base(name)
        {
            LineWidth = lineWidth;
            ColorStyle = colorStyle;
        }

        public int LineWidth { get; private set; }

        public ColorStyle ColorStyle { get; private set; }
    }

    public class CapStyle : Style
    {
        internal CapStyle(string name, bool arrow) : base(name)
        {
            Arrow = arrow;
        }

        /// <summary>A closed arrow head is drawn at the line's end.</summary>
        public bool Arrow { get; private set; }
    }

    public class LineStyleCollection
    {
        public LineStyle Normal { get; internal set; }

        public LineStyle Thick { get; internal set; }
    }

    public class CapStyleCollection
    {
        public CapStyle None { get; internal set; }

        public CapStyle ClosedArrow { get; internal set; }
    }

    /// <summary>The styles of a project, found by name.</summary>
    public class Design
    {
        private readonly List<IStyle> styles = new List<IStyle>();

        public Design()
        {
            ColorStyle black = new ColorStyle("Black", Color.Black);
            LineStyles = new LineStyleCollection { Normal = new LineStyle("Normal", 1, black), Thick = new LineStyle("Thick", 2, black) };
            CapStyles = new CapStyleCollection { None = new CapStyle("None", false), ClosedArrow = new CapStyle("ClosedArrow", true) };
            CharacterStyles = new Dictionary<string, CharacterStyle>();
            AddStyle(black);
            AddStyle(new CharacterStyle("Normal", 9, black));
            AddStyle(new CharacterStyle("Caption", 10, black, FontStyle.Bold));
            AddStyle(LineStyles.Normal);
            AddStyle(LineStyles.Thick);
            AddStyle(CapStyles.None);
            AddStyle(CapStyles.ClosedArrow);
        }

        public LineStyleCollection LineStyles { get; private set; }

        public CapStyleCollection CapStyles { get; private set; }

        public Dictionary<string, CharacterStyle> CharacterStyles { get; private set; }

        public void AddStyle(IStyle style)
        {
            styles.Add(style);
            if (style is CharacterStyle)
                CharacterStyles[style.Name] = (CharacterStyle)style;
        }

        public IStyle FindStyleByName(string name, Type styleType)
        {
            return styles.LastOrDefault(s => s.Name == name && styleType.IsInstanceOfType(s));
        }
    }
}
