using System.Collections.Generic;

namespace FenraLin.Data.DbMetadataClasses
{
    /// <summary>Metadati di una tabella o di una vista letti dal dizionario dati</summary>
    public class MetaDataTable
    {
        public MetaDataTable()
        {
            Columns = new List<MetaDataTableColumn>();
            ForeignKeys = new List<MetaDataForeignKey>();
        }

        public string Name { get; set; }

        /// <summary>Owner della tabella</summary>
        public string Schema { get; set; }

        /// <summary>Colonne in ordine di posizione</summary>
        public List<MetaDataTableColumn> Columns { get; private set; }

        public bool HasPrimaryKey
        {
            get { return PrimaryKey != null; }
        }

        /// <summary>Null quando la tabella non ha chiave primaria</summary>
        public MetaDataPrimaryKey PrimaryKey { get; set; }

        public bool HasSequence
        {
            get { return !string.IsNullOrEmpty(SequenceName); }
        }

        public string SequenceName { get; set; }

        /// <summary>
        /// Chiavi della tabella verso altre tabelle (IsParent) e chiavi di altre tabelle che la
        /// referenziano, con lo stesso nome del vincolo da entrambe le parti
        /// </summary>
        public List<MetaDataForeignKey> ForeignKeys { get; private set; }
    }

    /// <summary>Colonna di una tabella o di una vista</summary>
    public class MetaDataTableColumn
    {
        public string Name { get; set; }

        public int Position { get; set; }

        public FenraLin.Data.Core.Enum.DbHType DbHType { get; set; }

        public bool Nullable { get; set; }
    }

    /// <summary>Colonne della chiave primaria, in ordine</summary>
    public class MetaDataPrimaryKey
    {
        public MetaDataPrimaryKey()
        {
            ColumnNames = new List<string>();
        }

        public List<string> ColumnNames { get; private set; }
    }

    /// <summary>
    /// Vincolo di chiave esterna visto da una tabella: BaseColumnNames sono le sue colonne,
    /// Reference l'altra tabella con le sue colonne
    /// </summary>
    public class MetaDataForeignKey
    {
        public MetaDataForeignKey()
        {
            BaseColumnNames = new List<string>();
            Reference = new MetaDataReference();
        }

        public string Name { get; set; }

        /// <summary>Vero quando la chiave è della tabella stessa e punta all'altra</summary>
        public bool IsParent { get; set; }

        public List<string> BaseColumnNames { get; private set; }

        public MetaDataReference Reference { get; private set; }
    }

    /// <summary>L'altra tabella di una chiave esterna</summary>
    public class MetaDataReference
    {
        public MetaDataReference()
        {
            ColumnNames = new List<string>();
        }

        public string Owner { get; set; }

        public string TableName { get; set; }

        public List<string> ColumnNames { get; private set; }
    }
}
