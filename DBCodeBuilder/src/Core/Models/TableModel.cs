/*
 * Holds one database table's name, owner, key override, user mapping, references and shape
 * placement for Json.NET serialization, while generated code text and live metadata are marked
 * JsonIgnore and left out of saved output.
 */
using System.Collections.Generic;
using DBCodeBuilder.Core.Classes;
using DBCodeBuilder.Core.Interfaces;
using FenraLin.Data.DbMetadataClasses;
using Newtonsoft.Json;
using DbObjectType = DBCodeBuilder.Core.Enum.DbObjectType;

namespace DBCodeBuilder.Core.Models
{
    public class TableModel : IDbObjectModel
    {
        public TableModel()
        {
            ObjectType = DbObjectType.Table;
            UserMapping = new UserMapping();
            // Starts as an empty list so callers can add references without a null check.
            References = new List<DbRelationship>();

            ForcedPrimaryKey = "";
        }

        [JsonIgnore]
        public string GeneratedClass { get; set; }

        [JsonIgnore]
        public string GeneratedMapping { get; set; }

        [JsonIgnore]
        public string GeneratedClassName { get; set; }

        [JsonIgnore]
        public MetaDataTable MetaData { get; set; }

        public string Name { get; set; }

        public string Owner { get; set; }

        public DbObjectType ObjectType { get; set; }

        public string ForcedPrimaryKey { get; set; }

        public UserMapping UserMapping { get; set; }

        public List<DbRelationship> References { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public ShapePlacementInformation ShapePlacementInfo { get; set; }
    }
}
