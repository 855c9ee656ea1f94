/*
 * Adapts System.Data.OracleClient to IDriver. It creates connections, commands and adapters for
 * Oracle and names the connection-string keys. Commands and adapters expect objects this driver
 * created, because they are cast to the Oracle types. Pool clearing is looked up at run time,
 * because the loaded provider may lack that method.
 */
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;

using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data.Oracle
{
    /// <summary>Driver Oracle, caricato per nome da DataManagerDriver.GetDriver</summary>
    public class OracleDriver : IDriver
    {
        public OracleDriver(IDataManagerDriver dataManager)
        {
        }

        public DbConnection CreateConnection(string connectionString)
        {
            return new OracleConnection(connectionString);
        }

        public DbCommand CreateCommand(IDbConnection connection)
        {
            // The cast throws InvalidCastException for a connection from another provider.
            return new OracleCommand { Connection = (OracleConnection)connection };
        }

        public DbDataAdapter CreateDataAdapter(IDbCommand command)
        {
            // The command becomes the adapter's SelectCommand.
            return new OracleDataAdapter((OracleCommand)command);
        }

        public string GetPropertyNameDataSource { get { return "Data Source"; } }

        public string GetPropertyNameUser { get { return "User ID"; } }

        public string GetPropertyNamePassword { get { return "Password"; } }

        public string GetPropertyNameSchema { get { return ""; } }

        /// <summary>Mono's OracleClient has no ClearAllPools: its pools are internal to the provider</summary>
        public void ClearAllPools()
        {
            // Searches the loaded OracleConnection type for a public method with this name.
            System.Reflection.MethodInfo clearAllPools = typeof(OracleConnection).GetMethod("ClearAllPools");
            // When the method exists, it is invoked as a static method with no arguments. When it
            // is absent, the call does nothing.
            if (clearAllPools != null)
                clearAllPools.Invoke(null, null);
        }
    }
}
