using System.Drawing;

namespace DBCodeBuilder.Core.Classes
{
    /// <summary>
    /// Holds the position and size of one diagram shape, identified by ShapeTag.
    /// </summary>
    public class ShapePlacementInformation
    {
        /// <summary classname="ShapeTag">
        /// Gets or sets the Shape Tag
        /// </summary>
        public string ShapeTag { get; set; }

        /// <summary classname="Location">
        /// Gets or sets the Location
        /// </summary>
        public Point Location { get; set; }

        /// <summary classname="Size">
        /// Gets or sets the Size
        /// </summary>
        public Size Size { get; set; }
    }
}
