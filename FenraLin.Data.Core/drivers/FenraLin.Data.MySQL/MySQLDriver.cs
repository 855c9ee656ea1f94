/*
 * Adapts MySqlConnector to IDriver. It creates connections, commands and data adapters for MySQL,
 * and names the connection-string keys for server, user, password and database. Commands and
 * adapters expect objects this driver created, because they are cast to the MySqlConnector types.
 */
using System.Data;
using System.Data.Common;
using MySqlConnector;

using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data.MySQL
{
    /// <summary>Driver MySQL, caricato per nome da DataManagerDriver.GetDriver</summary>
    public class MySQLDriver : IDriver
    {
        public MySQLDriver(IDataManagerDriver dataManager)
        {
        }

        public DbConnection CreateConnection(string connectionString)
        {
            return new MySqlConnection(connectionString);
        }

        public DbCommand CreateCommand(IDbConnection connection)
        {
            // The cast throws InvalidCastException for a connection from another provider.
            return new MySqlCommand { Connection = (MySqlConnection)connection };
        }

        public DbDataAdapter CreateDataAdapter(IDbCommand command)
        {
            // The command becomes the adapter's SelectCommand.
            return new MySqlDataAdapter((MySqlCommand)command);
        }

        public string GetPropertyNameDataSource { get { return "Server"; } }

        public string GetPropertyNameUser { get { return "User ID"; } }

        public string GetPropertyNamePassword { get { return "Password"; } }

        public string GetPropertyNameSchema { get { return "Database"; } }

        public void ClearAllPools()
        {
            // Empties the pools of all MySqlConnection connections in the process, not only those
            // opened through this driver.
            MySqlConnection.ClearAllPools();
        }
    }
}
