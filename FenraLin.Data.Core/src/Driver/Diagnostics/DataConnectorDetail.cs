/*
 * Holds one configured connection: its database type, its connection string, a custom parameter
 * and the same string already parsed into a builder.
 */
using System.Data.Common;

using FenraLin.Data.Core.Enum;

namespace FenraLin.Data.Core.Driver.Diagnostics
{
    /// <summary>Una connessione configurata: tipo di database, connection string e parte custom</summary>
    internal class DataConnectorDetail
    {
        public DataConnectorDetail(DatabaseType dbNameMap, string connectionString, string customParam)
        {
            DbNameMap = dbNameMap;
            ConnectionString = connectionString;
            CustomParam = customParam;
            // The builder parses the string at construction, so a malformed connection string
            // throws ArgumentException when the connector is added.
            ConnectionStringBuilder = new DbConnectionStringBuilder { ConnectionString = connectionString };
        }

        public DatabaseType DbNameMap { get; private set; }

        public string ConnectionString { get; private set; }

        public DbConnectionStringBuilder ConnectionStringBuilder { get; private set; }

        public string CustomParam { get; private set; }
    }
}
