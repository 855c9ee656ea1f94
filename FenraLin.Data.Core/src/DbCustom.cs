using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using FenraLin.Data.Core.Driver;
using FenraLin.Data.Core.Enum;
using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data
{
    /// <summary>Query libere sul servizio indicato, attraverso il manager corrente</summary>
    public static class DbCustom
    {
        /// <summary>Esegue la query e ne restituisce il risultato</summary>
        /// <param name="sql">Testo della query</param>
        /// <param name="serviceName">Nome del servizio a cui collegarsi</param>
        public static DataTable GetTable(string sql, string serviceName)
        {
            return GetTable(sql, serviceName, new Dictionary<string, object>());
        }

        /// <summary>
        /// Esegue la query con i parametri dati; nel testo ogni parametro è scritto come {0}nome,
        /// dove {0} diventa il marcatore del provider (":" per Oracle, "@" per gli altri)
        /// </summary>
        internal static DataTable GetTable(string sql, string serviceName, Dictionary<string, object> parameters)
        {
            IDataManager manager = DataManager.CurrentInstance;
            string marker = manager.GetDbType(serviceName) == DatabaseType.Oracle ? ":" : "@";
            using (DbDataAdapter adapter = manager.CreateDataAdapter(serviceName))
            using (DbConnection connection = adapter.SelectCommand.Connection)
            {
                adapter.SelectCommand.CommandText = parameters.Count == 0 ? sql : string.Format(sql, marker);
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    DbParameter dbParameter = adapter.SelectCommand.CreateParameter();
                    dbParameter.ParameterName = parameter.Key;
                    dbParameter.Value = parameter.Value;
                    adapter.SelectCommand.Parameters.Add(dbParameter);
                }
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }
    }
}
