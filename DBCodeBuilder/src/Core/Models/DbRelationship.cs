using DBCodeBuilder.Core.Enum;

namespace DBCodeBuilder.Core.Models
{
    /// <summary>
    /// How the foreign key NameOfRepresentingFK from OriginalTable to RefOwner.RefTable is mapped.
    /// Saved with TableModel.References in configuration files.
    /// </summary>
    public class DbRelationship
    {
        public string OriginalTable { get; set; }

        public string RefOwner { get; set; }

        public string RefTable { get; set; }

        public string NameOfRepresentingFK { get; set; }

        public DbRelationshipType RelType { get; set; }

        public bool Generate { get; set; }

        public bool GenerateInverse { get; set; }

        public DbCascadeStyle CascadeStyleDirect { get; set; }

        public DbCascadeStyle CascadeStyleInverse { get; set; }

        public bool LazyLoadingDirect { get; set; }

        public bool LazyLoadingInverse { get; set; }

        public bool NullableDirect { get; set; }
    }
}
