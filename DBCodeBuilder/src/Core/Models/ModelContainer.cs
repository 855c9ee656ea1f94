using System.Collections.Generic;

namespace DBCodeBuilder.Core.Models
{
    /// <summary>
    /// The tables drawn on the board, which the generator reads to resolve relationships.
    /// </summary>
    public static class ModelContainer
    {
        public static List<TableModel> DrawingTableModels { get; set; } = new List<TableModel>();
    }
}
