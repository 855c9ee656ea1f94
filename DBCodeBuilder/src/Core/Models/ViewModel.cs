using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Interfaces;

namespace DBCodeBuilder.Core.Models
{
    /// <summary>
    /// A view in the object selector. It is drawn and generated through its TableRepresentation.
    /// </summary>
    public class ViewModel : IDbObjectModel
    {
        private TableModel tableRepresentation;

        public string Name { get; set; }

        public string Owner { get; set; }

        public DbObjectType ObjectType
        {
            get { return DbObjectType.View; }
        }

        /// <summary>
        /// The same TableModel on every read, with this view's name and owner.
        /// </summary>
        public TableModel TableRepresentation
        {
            get
            {
                if (tableRepresentation == null)
                    tableRepresentation = new TableModel { Name = Name, Owner = Owner, ObjectType = DbObjectType.View };
                return tableRepresentation;
            }
        }
    }
}
