/*
 * Builds a data manager from the application configuration: the constructor reads the
 * "FenraLin.Data" section, and Load turns it into connectors, services and links before Start
 * makes this instance the one returned by DataManagerDriver.DataManager. Load keeps a fixed order
 * because Start copies each collected link into a service that AddService must already have
 * registered.
 */
using System.Collections.Generic;
using System.Configuration;

using FenraLin.Data.Core.Driver.Diagnostics;
using FenraLin.Data.Core.Enum;
using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data.Core.Driver
{
    internal class SetupAppConfig : DataManagerDriver
    {
        public SetupAppConfig()
        {
            DataSection myConfigSection = ConfigurationManager.GetSection("FenraLin.Data") as DataSection;
            Load(myConfigSection);
        }

        private void Load(DataSection configuration)
        {
            CurrentDb = configuration.CurrentDb.Value;
            // Collects the distinct connection names used by any link of any service; connection
            // strings not named here are skipped and never become connectors.
            List<string> servicesConnectionStrings = new List<string>();
            //legge la sezione dei servizi
            for (int i = 0; i < configuration.ListService.Count; i++)
            {
                for (int j = 0; j < configuration.ListService[i].ListLink.Count; j++)
                {
                    string con = configuration.ListService[i].ListLink[j].ConnectionName;
                    if (!servicesConnectionStrings.Contains(con))
                        servicesConnectionStrings.Add(con);
                }
            }
            foreach(ConnectionStringSettings con in ConfigurationManager.ConnectionStrings){
                if (!servicesConnectionStrings.Exists(db => db == con.Name))
                    continue;
                // Oracle is the fallback when the provider name matches none of the substrings.
                // The checks ignore case through ToUpper and run in order, so
                // "System.Data.SqlClient" becomes SqlServer.
                DatabaseType dbType = DatabaseType.Oracle;
                if (con.ProviderName.ToUpper().Contains("ORACLE"))
                    dbType = DatabaseType.Oracle;
                else if (con.ProviderName.ToUpper().Contains("MYSQL"))
                    dbType = DatabaseType.MySql;
                else if (con.ProviderName.ToUpper().Contains("SQLITE"))
                    dbType = DatabaseType.SQLite;
                else if (con.ProviderName.ToUpper().Contains("SQLCLIENT"))
                    dbType = DatabaseType.SqlServer;
                AddConnector(dbType, con.Name, con.ConnectionString, "");
            }

            //legge la sezione dei servizi
            for (int i = 0; i < configuration.ListService.Count; i++)
            {
                // An empty context name is replaced by "**" and written back into the
                // configuration element before the service is registered.
                if (string.IsNullOrEmpty(configuration.ListService[i].ContextName))
                    configuration.ListService[i].ContextName = "**";

                AddService(configuration.ListService[i].Name,
                    configuration.ListService[i].Orm.ToUpper(),
                    configuration.ListService[i].ContextName);

                //Legge la sezione dei link per ogni servizio
                for (int j = 0; j < configuration.ListService[i].ListLink.Count; j++)
                    AddLink(configuration.ListService[i].Name, configuration.ListService[i].ListLink[j].ConnectionName,
                            configuration.ListService[i].ListLink[j].Name);
            }

            // Throws if another manager is already current; otherwise it attaches the links to
            // their services and makes this instance current.
            Start();

        }
    }
}
