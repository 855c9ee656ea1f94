/*
 * Adapts Mono.Data.Sqlite to IDriver. It creates connections, commands and adapters for SQLite and
 * names the connection-string keys. Commands and adapters expect objects this driver created,
 * because they are cast to the Sqlite types.
 */
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data.SQLite
{
    /// <summary>Driver SQLite, caricato per nome da DataManagerDriver.GetDriver</summary>
    public class SQLiteDriver : IDriver
    {
        public SQLiteDriver(IDataManagerDriver dataManager)
        {
        }

        public DbConnection CreateConnection(string connectionString)
        {
            return new SqliteConnection(connectionString);
        }

        public DbCommand CreateCommand(IDbConnection connection)
        {
            // The cast throws InvalidCastException for a connection from another provider.
            return new SqliteCommand { Connection = (SqliteConnection)connection };
        }

        public DbDataAdapter CreateDataAdapter(IDbCommand command)
        {
            // The command becomes the adapter's SelectCommand.
            return new SqliteDataAdapter((SqliteCommand)command);
        }

        public string GetPropertyNameDataSource { get { return "Data Source"; } }

        public string GetPropertyNameUser { get { return ""; } }

        public string GetPropertyNamePassword { get { return "Password"; } }

        public string GetPropertyNameSchema { get { return ""; } }

        public void ClearAllPools()
        {
            // Clears the pools of every SqliteConnection in the process.
            SqliteConnection.ClearAllPools();
        }
    }
}
