/*
 * Reads table and view metadata from the Oracle ALL_* dictionary views and builds MetaDataTable
 * objects from it. Each public method first checks that the object exists with a one-column query,
 * then fills only the parts its flags ask for. Every statement goes through Query, which binds
 * owner and, when given, name as named parameters and runs the text through DbCustom.GetTable for
 * the service; GetNames reduces the result to its first column. The class keeps no state, so calls
 * can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using FenraLin.Data.Core.Enum;
using FenraLin.Data.DbMetadataClasses;

namespace FenraLin.Data
{
    /// <summary>Metadati di tabelle e viste letti dalle viste del dizionario dati Oracle (ALL_*)</summary>
    public static class DbMetadata
    {
        /// <summary>
        /// Returns one row per column pair of each referential constraint where the table is either
        /// the child (c) or the parent (r). Matching rc.POSITION to cc.POSITION pairs each child
        /// column with the referenced column in the same place, and the ORDER BY keeps the rows of
        /// one constraint together in key order, so AddForeignKeyColumn appends columns in
        /// sequence.
        /// </summary>
        private const string ForeignKeysSql =
            "SELECT c.OWNER, c.TABLE_NAME, c.CONSTRAINT_NAME, cc.COLUMN_NAME, r.OWNER R_OWNER, r.TABLE_NAME R_TABLE_NAME, rc.COLUMN_NAME R_COLUMN_NAME " +
            "FROM ALL_CONSTRAINTS c " +
            "JOIN ALL_CONS_COLUMNS cc ON cc.OWNER = c.OWNER AND cc.CONSTRAINT_NAME = c.CONSTRAINT_NAME " +
            "JOIN ALL_CONSTRAINTS r ON r.OWNER = c.R_OWNER AND r.CONSTRAINT_NAME = c.R_CONSTRAINT_NAME " +
            "JOIN ALL_CONS_COLUMNS rc ON rc.OWNER = r.OWNER AND rc.CONSTRAINT_NAME = r.CONSTRAINT_NAME AND rc.POSITION = cc.POSITION " +
            "WHERE c.CONSTRAINT_TYPE = 'R' AND ((c.OWNER = {0}owner AND c.TABLE_NAME = {0}name) OR (r.OWNER = {0}owner AND r.TABLE_NAME = {0}name)) " +
            "ORDER BY c.CONSTRAINT_NAME, cc.POSITION";

        /// <summary>Nomi delle tabelle dello schema</summary>
        public static List<string> GetTableListBySchema(string owner, string serviceName)
        {
            return GetNames("SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER = {0}owner ORDER BY TABLE_NAME", owner, null, serviceName);
        }

        /// <summary>Nomi delle viste dello schema</summary>
        public static List<string> GetViewListBySchema(string owner, string serviceName)
        {
            return GetNames("SELECT VIEW_NAME FROM ALL_VIEWS WHERE OWNER = {0}owner ORDER BY VIEW_NAME", owner, null, serviceName);
        }

        /// <summary>Metadati della tabella "OWNER.NOME", null se la tabella non esiste</summary>
        /// <param name="columns">Legge le colonne</param>
        /// <param name="primaryKey">Legge la chiave primaria</param>
        /// <param name="foreignKeys">Legge le chiavi esterne in entrambe le direzioni</param>
        /// <param name="otherSchemaKeys">Tiene anche le chiavi esterne verso o da tabelle di altri schemi</param>
        /// <param name="sequence">Legge la sequenza della colonna identity</param>
        public static MetaDataTable GetTable(string fullName, string serviceName, bool columns, bool primaryKey, bool foreignKeys, bool otherSchemaKeys, bool sequence)
        {
            // A split limit of 2 cuts at the first dot only: "HR.EMP" gives HR and EMP, "HR.A.B"
            // gives HR and "A.B". A name with no dot leaves one element, so parts[1] throws
            // IndexOutOfRangeException. Both parts are passed with no case change and must match
            // the dictionary spelling.
            string[] parts = fullName.Split(new[] { '.' }, 2);
            // When the table is missing, the method returns before any other query, so the flags
            // cause no work.
            if (GetNames("SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER = {0}owner AND TABLE_NAME = {0}name", parts[0], parts[1], serviceName).Count == 0)
                return null;

            MetaDataTable table = new MetaDataTable { Schema = parts[0], Name = parts[1] };
            if (columns)
                ReadColumns(table, serviceName);
            if (primaryKey)
            {
                // Takes the columns of the type P constraint, ordered by POSITION so that a
                // composite key keeps its declared order.
                List<string> keyColumns = GetNames("SELECT cc.COLUMN_NAME FROM ALL_CONSTRAINTS c JOIN ALL_CONS_COLUMNS cc ON cc.OWNER = c.OWNER AND cc.CONSTRAINT_NAME = c.CONSTRAINT_NAME " +
                    "WHERE c.CONSTRAINT_TYPE = 'P' AND c.OWNER = {0}owner AND c.TABLE_NAME = {0}name ORDER BY cc.POSITION", parts[0], parts[1], serviceName);
                // A table with no primary key keeps PrimaryKey null, which is what HasPrimaryKey
                // tests.
                if (keyColumns.Count > 0)
                {
                    table.PrimaryKey = new MetaDataPrimaryKey();
                    table.PrimaryKey.ColumnNames.AddRange(keyColumns);
                }
            }
            if (foreignKeys)
                ReadForeignKeys(table, serviceName, otherSchemaKeys);
            // FirstOrDefault gives null when the table has no identity column, which leaves
            // HasSequence false.
            if (sequence)
                table.SequenceName = GetNames("SELECT SEQUENCE_NAME FROM ALL_TAB_IDENTITY_COLS WHERE OWNER = {0}owner AND TABLE_NAME = {0}name", parts[0], parts[1], serviceName).FirstOrDefault();
            return table;
        }

        /// <summary>Metadati della vista "OWNER.NOME" (le sue colonne), null se la vista non esiste</summary>
        public static MetaDataTable GetView(string fullName, string serviceName)
        {
            string[] parts = fullName.Split(new[] { '.' }, 2);
            if (GetNames("SELECT VIEW_NAME FROM ALL_VIEWS WHERE OWNER = {0}owner AND VIEW_NAME = {0}name", parts[0], parts[1], serviceName).Count == 0)
                return null;

            MetaDataTable view = new MetaDataTable { Schema = parts[0], Name = parts[1] };
            ReadColumns(view, serviceName);
            return view;
        }

        private static void ReadColumns(MetaDataTable table, string serviceName)
        {
            // The query filters on table.Schema and table.Name, so both must be set first. Rows
            // come in COLUMN_ID order, which becomes the order of Columns.
            DataTable rows = Query("SELECT COLUMN_NAME, DATA_TYPE, DATA_PRECISION, DATA_SCALE, NULLABLE, COLUMN_ID FROM ALL_TAB_COLUMNS " +
                "WHERE OWNER = {0}owner AND TABLE_NAME = {0}name ORDER BY COLUMN_ID", table.Schema, table.Name, serviceName);
            foreach (DataRow row in rows.Rows)
            {
                // NULLABLE holds Y or N, and any value other than Y counts as not nullable. A
                // DBNull precision or scale reaches ToDbHType as null.
                table.Columns.Add(new MetaDataTableColumn
                {
                    Name = row["COLUMN_NAME"].ToString(),
                    Position = Convert.ToInt32(row["COLUMN_ID"]),
                    DbHType = ToDbHType(row["DATA_TYPE"].ToString(), ToNullableInt(row["DATA_PRECISION"]), ToNullableInt(row["DATA_SCALE"])),
                    Nullable = row["NULLABLE"].ToString() == "Y"
                });
            }
        }

        /// <summary>
        /// Un vincolo della tabella compare con IsParent e l'altra tabella come Reference; un vincolo
        /// di un'altra tabella che la referenzia compare con le colonne della tabella come base e la
        /// tabella figlia, con le sue colonne, come Reference
        /// </summary>
        private static void ReadForeignKeys(MetaDataTable table, string serviceName, bool otherSchemaKeys)
        {
            DataTable rows = Query(ForeignKeysSql, table.Schema, table.Name, serviceName);
            foreach (DataRow row in rows.Rows)
            {
                // A self-referencing constraint makes both flags true, so the same row is added
                // once as a parent key and once as a child key.
                bool isParent = row["OWNER"].ToString() == table.Schema && row["TABLE_NAME"].ToString() == table.Name;
                bool isChild = row["R_OWNER"].ToString() == table.Schema && row["R_TABLE_NAME"].ToString() == table.Name;
                // The prefixes pick the base side of the row. For the table's own key, its columns
                // are the unprefixed ones and the R_ table is the reference; for a key pointing at
                // the table, the R_ columns are the base and the child table is the reference.
                if (isParent)
                    AddForeignKeyColumn(table, row, true, otherSchemaKeys, "", "R_");
                if (isChild)
                    AddForeignKeyColumn(table, row, false, otherSchemaKeys, "R_", "");
            }
        }

        private static void AddForeignKeyColumn(MetaDataTable table, DataRow row, bool isParent, bool otherSchemaKeys, string basePrefix, string referencePrefix)
        {
            string referenceOwner = row[referencePrefix + "OWNER"].ToString();
            // With otherSchemaKeys false, a key whose other table belongs to a different schema is
            // skipped. All rows of one constraint share that owner, so the whole key is dropped,
            // never only part of its columns.
            if (!otherSchemaKeys && referenceOwner != table.Schema)
                return;
            string name = row["CONSTRAINT_NAME"].ToString();
            // The lookup uses both name and IsParent, which keeps the two entries of a
            // self-referencing constraint apart. An entry is created only when none matches, so
            // SingleOrDefault never finds two.
            MetaDataForeignKey foreignKey = table.ForeignKeys.SingleOrDefault(f => f.Name == name && f.IsParent == isParent);
            if (foreignKey == null)
            {
                foreignKey = new MetaDataForeignKey { Name = name, IsParent = isParent };
                foreignKey.Reference.Owner = referenceOwner;
                foreignKey.Reference.TableName = row[referencePrefix + "TABLE_NAME"].ToString();
                table.ForeignKeys.Add(foreignKey);
            }
            // Each row adds one column pair, so BaseColumnNames and Reference.ColumnNames grow
            // together and stay aligned by index.
            foreignKey.BaseColumnNames.Add(row[basePrefix + "COLUMN_NAME"].ToString());
            foreignKey.Reference.ColumnNames.Add(row[referencePrefix + "COLUMN_NAME"].ToString());
        }

        /// <summary>Tipo delle colonne secondo i nomi dei tipi Oracle, con le regole di precisione e scala</summary>
        private static DbHType ToDbHType(string type, int? dataPrecision, int? dataScale)
        {
            switch (type)
            {
                case "CLOB": return DbHType.ByteString;
                case "BLOB": return DbHType.ByteArray;
                case "DATE": return DbHType.DateTime;
                case "VARCHAR2":
                case "CHAR": return DbHType.Text;
                case "FLOAT": return DbHType.Double;
                case "INTEGER":
                case "PLS_INTEGER": return DbHType.Integer;
                case "NUMBER":
                    // NUMBER(10,2) has scale 2 and gives Decimal. With scale 0 or none, precision
                    // decides: NUMBER(10) gives Long, NUMBER(5) Integer and NUMBER(4) Short. With
                    // no precision, scale 0 gives Integer and a null scale gives Decimal. A null
                    // scale makes this test false.
                    if (dataScale > 0)
                        return DbHType.Decimal;
                    if (dataPrecision.HasValue)
                        return dataPrecision.Value > 9 ? DbHType.Long : dataPrecision.Value > 4 ? DbHType.Integer : DbHType.Short;
                    return dataScale.HasValue && dataScale.Value == 0 ? DbHType.Integer : DbHType.Decimal;
                // Any other type name, for example NVARCHAR2, throws, and this makes ReadColumns
                // fail for the whole table.
                default: throw new Exception("Errore type " + type);
            }
        }

        private static int? ToNullableInt(object value)
        {
            // Dictionary NULLs arrive as DBNull.Value and become null; other values go through
            // Convert.ToInt32.
            return value == DBNull.Value ? (int?)null : Convert.ToInt32(value);
        }

        private static List<string> GetNames(string sql, string owner, string name, string serviceName)
        {
            // No rows gives an empty list, which is how the existence checks in GetTable and
            // GetView detect a missing object.
            return Query(sql, owner, name, serviceName).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
        }

        private static DataTable Query(string sql, string owner, string name, string serviceName)
        {
            // The SQL still holds the {0} marker before owner and name. The values go only as
            // named parameters, and name is added only when it is not null, as in the schema-list
            // queries.
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "owner", owner } };
            if (name != null)
                parameters.Add("name", name);
            return DbCustom.GetTable(sql, serviceName, parameters);
        }
    }
}
