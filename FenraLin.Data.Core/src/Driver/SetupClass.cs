/*
 * Lets code configure a data manager instead of a config file. Public wrappers expose the
 * protected AddConnector, AddService and AddLink, and GetDataManager calls Start, which attaches
 * links to services already added and makes this instance current.
 */
using FenraLin.Data.Core.Driver.Diagnostics.AppConfig;
using FenraLin.Data.Core.Enum;
using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data.Core.Driver
{
    internal class SetupClass : DataManagerDriver, IDataManagerSetup
    {
        public SetupClass(string currentDb)
        {
            CurrentDb = currentDb;
        }

        public IDataManager GetDataManager()
        {
            // Throws if a manager is already current, and links added after this call are not
            // attached.
            Start();
            return this;
        }

        public void AddService(string serviceName, string ormTagName, string contextName)
        {
            base.AddService(serviceName, ormTagName, contextName);
        }

        public void AddLink(string serviceName, string idConnector, string DbName)
        {
            base.AddLink(serviceName, idConnector, DbName);
        }

        public void AddConnector(DatabaseType dbType, string idConnector, string connectionString, string customParam)
        {
            base.AddConnector(dbType, idConnector, connectionString, customParam);
        }
    }
}
