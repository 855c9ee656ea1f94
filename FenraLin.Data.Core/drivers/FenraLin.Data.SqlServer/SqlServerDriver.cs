/*
 * Adapts System.Data.SqlClient to IDriver. It creates connections, commands and adapters for SQL
 * Server and names the connection-string keys, with Initial Catalog selecting the database.
 * Commands and adapters expect objects this driver created, because they are cast to the SqlClient
 * types.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data.SqlServer
{
    /// <summary>Driver SqlServer, caricato per nome da DataManagerDriver.GetDriver</summary>
    public class SqlServerDriver : IDriver
    {
        public SqlServerDriver(IDataManagerDriver dataManager)
        {
        }

        public DbConnection CreateConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }

        public DbCommand CreateCommand(IDbConnection connection)
        {
            // The cast throws InvalidCastException for a connection from another provider.
            return new SqlCommand { Connection = (SqlConnection)connection };
        }

        public DbDataAdapter CreateDataAdapter(IDbCommand command)
        {
            // The command becomes the adapter's SelectCommand.
            return new SqlDataAdapter((SqlCommand)command);
        }

        public string GetPropertyNameDataSource { get { return "Data Source"; } }

        public string GetPropertyNameUser { get { return "User ID"; } }

        public string GetPropertyNamePassword { get { return "Password"; } }

        public string GetPropertyNameSchema { get { return "Initial Catalog"; } }

        public void ClearAllPools()
        {
            // Clears every SqlClient pool in the process, including pools used elsewhere.
            SqlConnection.ClearAllPools();
        }
    }
}
