using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;

using FenraLin.Data.Core.Driver.Diagnostics;
using FenraLin.Data.Core.Enum;
using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data.Core.Driver
{
    /// <summary> Classe statica per la gestione delle connessioni database </summary>
    public abstract class DataManagerDriver : IDataManagerDriver
    {
        #region Variabili Private

        /// <summary>
        /// The single process-wide manager, set by Start and cleared by Dispose.
        /// </summary>
        private static IDataManagerDriver dataManager;
        /// <summary>
        /// One driver instance per database family, keyed by a fixed tag such as "Oracle", and
        /// shared by every service of that family.
        /// </summary>
        private Dictionary<string, IDriver> Drivers = new Dictionary<string, IDriver>();
        /// <summary>
        /// Links declared in code wait here until Start copies them into the connector services.
        /// </summary>
        private Dictionary<string, List<LinkDb>> link = new Dictionary<string, List<LinkDb>>();
        /// <summary>
        /// Builds an assembly-qualified name from the file name without ".dll", e.g.
        /// "FenraLin.Data.Oracle.OracleDriver, FenraLin.Data.Oracle".
        /// </summary>
        private System.Type TryLoadDriverType(string asmName, string type)
        {
            System.Type driverType =
                System.Type.GetType(asmName.Replace(".dll", "") + "." + type + ", " + asmName.Replace(".dll", ""));
            if (driverType == null)
                throw new Exception("Impossibile caricare la classe " + type + " in " + asmName);

            return driverType;
        }
        /// <summary>
        /// Picks the startup path: with no IMainDataManager class loaded it reads the application
        /// configuration, otherwise it runs the single implementation's Setup.
        /// </summary>
        private static void AutoSetup()
        {
            List<System.Type> classTypes;
            List<Assembly> listAssemblies = new List<Assembly>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Only the types that can be loaded are searched.
                classTypes = GetLoadableTypes(assembly).Where(t => t.IsClass && typeof(IMainDataManager).IsAssignableFrom(t)).ToList();
                if (classTypes.Count > 0)
                {
                    listAssemblies.Add(assembly);
                }
            }

            Assembly assemblyWeb = null;
            if (listAssemblies.Count == 0)
            {
                try
                {
                    // The SetupAppConfig constructor calls Start, which sets the static manager,
                    // so this assignment sets the same instance a second time.
                    DataManager = new SetupAppConfig();
                }
                catch (Exception e1)
                {
                    throw new Exception(e1.ToString());
                }
            }
            else
            {
                if (listAssemblies.Count == 1)
                    assemblyWeb = listAssemblies[0];
                else
                {
                    // With several candidate assemblies it keeps the last one that references
                    // another candidate; if none does, there are too many implementations.
                    for (int i = 0; i < listAssemblies.Count; i++)
                    {
                        List<AssemblyName> refAssembly = listAssemblies[i].GetReferencedAssemblies().ToList();
                        if (refAssembly.Find(s => listAssemblies.Exists(d => d.FullName == s.FullName)) != null)
                        {
                            assemblyWeb = listAssemblies[i];
                        }
                    }
                }
                if (assemblyWeb == null)
                    throw new Exception("Troppe implementazioni di IMainDataManager");
                Type[] mainTypes = GetLoadableTypes(assemblyWeb).Where(t => t.IsClass && typeof(IMainDataManager).IsAssignableFrom(t)).ToArray();
                if (mainTypes.Length == 0)
                {
                    throw new Exception("Per avviare la libreria devi implementare il IMainDataManager e creare un provider");
                }
                else if (mainTypes.Length == 1)
                {
                    // Only a public parameterless constructor is used; without one the setup
                    // cannot start.
                    ConstructorInfo constructor = mainTypes[0].GetConstructor(new System.Type[] { });
                    if (constructor != null)
                    {
                        var mainDataManager = constructor.Invoke(null);

                        // Setup is expected to call Start itself, because this return value is
                        // dropped.
                        mainTypes[0].GetMethod("Setup").Invoke(mainDataManager, null);
                    }
                    else
                        throw new Exception("L'implementazione di IMainDataManager deve avere un costruttore pubblico senza parametri");
                }
                else if (mainTypes.Length > 1)
                {
                    throw new Exception("Troppe implementazioni di IMainDataManager");
                }
            }
        }

        /// <summary>
        /// I tipi dell'assembly che si possono caricare, anche quando altri dipendono da assembly
        /// che mancano.
        /// </summary>
        private static IEnumerable<System.Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private DataConnectorDetail GetConnectionAttribute(string serviceName)
        {
            return Connector.GetDbConnectionAttribute(serviceName);
        }

        internal readonly DataConnector Connector = new DataConnector();

        #endregion

        #region Variabili Internal

        /// <summary>
        /// Serializes the automatic setup of concurrent first reads.
        /// </summary>
        private static readonly object setupLock = new object();

        /// <summary>
        /// Lazy access: the first read with no manager runs AutoSetup, once for all threads.
        /// </summary>
        internal static IDataManagerDriver DataManager
        {
            get
            {
                lock (setupLock)
                {
                    if (dataManager == null) AutoSetup();
                    return dataManager;
                }
            }
            private set { dataManager = value; }
        }

        #endregion

        /// <summary>
        /// definisce lo schema corrente da utilizzare. Il nome dello schema è il nome dato al link in fase di
        /// aggiunta del database
        /// </summary>
        public string CurrentDb
        {
            get { return Connector.CurrentDb; }
            protected set { Connector.CurrentDb = value; }
        }

        /// <search>
        /// <summary> Restituisce il driver relativo al servizio richiesto</summary>
        /// <returns>Driver db a seconda del tipo di connessione</returns>
        /// </search>
        /// <param name="serviceName">Nome del servizio a cui si vuole collegarsi</param>
        /// <returns> L'oggetto driver relativo al provider utilizzato </returns>
        public IDriver GetDriver(string serviceName)
        {
            // The service's database type is read outside the lock; only the cache lookup and the
            // driver creation are serialized.
            DatabaseType dbnameMap = GetDbType(serviceName);

            lock (Drivers)
            {
                IDriver driver;
                switch (dbnameMap)
                {
                    case DatabaseType.Oracle:
                        if (!Drivers.TryGetValue("Oracle", out driver))
                        {
                            System.Type driverType = TryLoadDriverType("FenraLin.Data.Oracle.dll", "OracleDriver");

                            // The driver receives the shared manager, and reading DataManager may
                            // itself start AutoSetup.
                            driver = (IDriver)System.Activator.CreateInstance(driverType, DataManager);
                            Drivers.Add("Oracle", driver);
                        }
                        break;
                    case DatabaseType.MySql:
                        if (!Drivers.TryGetValue("MySQL", out driver))
                        {
                            System.Type driverType = TryLoadDriverType("FenraLin.Data.MySQL.dll", "MySQLDriver");
                            driver = (IDriver)System.Activator.CreateInstance(driverType, DataManager);
                            Drivers.Add("MySQL", driver);
                        }
                        break;
                    case DatabaseType.SqlServer:
                        if (!Drivers.TryGetValue("SqlServer", out driver))
                        {
                            System.Type driverType = TryLoadDriverType("FenraLin.Data.SqlServer.dll", "SqlServerDriver");
                            driver = (IDriver)System.Activator.CreateInstance(driverType, DataManager);
                            Drivers.Add("SqlServer", driver);
                        }
                        break;
                    case DatabaseType.SQLite:
                        if (!Drivers.TryGetValue("SQLite", out driver))
                        {
                            System.Type driverType = TryLoadDriverType("FenraLin.Data.SQLite.dll", "SQLiteDriver");
                            driver = (IDriver)System.Activator.CreateInstance(driverType, DataManager);
                            Drivers.Add("SQLite", driver);
                        }
                        break;
                    default:
                        // Reached for any DatabaseType value not listed above.
                        throw new Exception("Tipo database non valido.");
                }
                return driver;
            }

        }

        /// <search>
        /// <summary> Restituisce l'attributo di connessione per l'attributo DataSource utilizzato.</summary>
        /// <returns> L'oggetto attributo relativo alla connessione. Se non trova nessun attributo allora viene lanciata
        /// un eccezione </returns>
        /// </search>
        /// <param name="serviceName">Nome del servizio a cui si vuole collegarsi </param> 
        /// <returns> L'oggetto attributo relativo alla connessione </returns>
        public string GetDbDataSource(string serviceName)
        {
            // The key is the driver's name for the data source property; an unknown key makes the
            // builder throw.
            return GetConnectionAttribute(serviceName).ConnectionStringBuilder[
                GetDriver(serviceName).GetPropertyNameDataSource].ToString();
        }

        /// <summary> Restituisce l'istanza corrente del menager </summary>
        public IDataManager CurrentIstance
        {
            get { return DataManager; }
        }

        /// <search>
        /// <summary>Restituisce la  connessione del driver corrente </summary>
        /// </search> 
        /// <param name="serviceName"> Nome del servizio a cui si vuole collegarsi </param> 
        /// <returns> L'oggetto connessione relativo al driver </returns>
        public DbConnection CreateConnection(string serviceName)
        {
            IDriver driver = GetDriver(serviceName);
            return driver.CreateConnection(ConnectionString(serviceName));
        }

        /// <search>
        /// <summary> Restituisce un comando in base al agentName</summary>
        /// </search>
        /// <param name="serviceName">Nome del servizio a cui si vuole collegarsi</param>
        /// <returns> Un oggetto comand</returns>
        public DbCommand CreateCommand(string serviceName)
        {
            IDriver driver = GetDriver(serviceName);
            // Each command gets its own new connection, which it does not open.
            return driver.CreateCommand(CreateConnection(serviceName));
        }

        /// <search>
        /// <summary> 
        /// Restituisce il dataadapter a seconda del driver utilizzato
        /// </summary> 
        /// <param name="serviceName">Nome del servizio da utilizzare per la connessione</param>
        /// <returns> DataAdapter per la connesione</returns>
        /// </search>
        public DbDataAdapter CreateDataAdapter(string serviceName)
        {
            // The chain creates a new connection and a new command for each adapter.
            return GetDriver(serviceName).CreateDataAdapter(CreateCommand(serviceName));
        }

        /// <search>
        /// <summary> 
        /// Restituisce il tipo di database associato alla connessione del servizio.
        /// </summary>
        /// <param name="serviceName">Nome del servizio associato alla connessione da utilizzare.</param> 
        /// <returns> Restituisce il DbType </returns>
        /// </search>
        public DatabaseType GetDbType(string serviceName)
        {
            return GetConnectionAttribute(serviceName).DbNameMap;
        }

        /// <search>
        /// <summary> 
        /// Restituisce il tipo dell'orm da utilizzare
        /// </summary> 
        /// <param name="serviceName">Nome del servizio da utilizzare per la connessione</param>
        /// <returns> Nome dell'Orm da utilizzare</returns>
        /// </search>
        public string GetOrm(string serviceName)
        {
            return Connector.GetOrmType(serviceName);
        }

        /// <search>
        /// <summary> 
        /// Restituisce la sottocartella dove si trova il namespace dove si trovano i file di Mapping
        /// </summary> 
        /// <param name="serviceName">Nome del servizio da utilizzare per la connessione</param>
        /// <returns> Nome del Folder </returns>
        /// </search>
        public string GetContextName(string serviceName)
        {
            return Connector.GetService(serviceName).ContextName;
        }

        /// <search>
        /// <summary> 
        /// Restituisce la connectionstring a seconda del parametro di connessione. Se l'attributo non 
        /// è settato all'interno del config allora il valore di default è quello selezionato nella configurazione.
        /// </summary>
        /// <param name="serviceName">Nome del servizio associato alla connessione da utilizzare.
        /// Nella configurazione devono essere registrate le connectionstring e i parametri di connessione 
        /// che devono poi essere selezionati attraverso i parametri del metodo</param>
        /// <returns> Restituisce la connectionstring da utilizzare</returns>
        /// </search>
        public string ConnectionString(string serviceName)
        {
            return Connector.GetConnectionString(serviceName);
        }

        /// <summary>
        /// Restituisce tutti i connection name così come sono chiamati all'interno della classe
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllServiceName()
        {
            return Connector.GetAllServices().Keys.ToList();
        }

        /// <summary>
        /// Restituisce il lockservice da utilizzare nel caso di transazione globale.
        /// </summary>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        public object GetLockService(string serviceName)
        {
            return Connector.GetLockService(serviceName);
        }

        #region "DataBase params"
        /// <search>
        /// <summary> 
        /// Secondo quanto indicato nel manuale di aggiornamento in caso di servizi webs per numerose richieste
        /// in entrata è consigliata l'autenticazione windows. In tal caso non necessita di username e password
        /// In teoria può essere utilizzato anche per altri db oltre la piattaforma microsoft per cui se non viene 
        /// settato lascio il valore ""
        /// </summary>
        /// <returns> Restituisce il campo User corrente</returns>
        /// </search>

        public string GetDbBUser(string serviceName)
        {
            // An empty property name means this driver has no user field, so "" is returned.
            if (string.IsNullOrEmpty(GetDriver(serviceName).GetPropertyNameUser)) return "";
            return GetConnectionAttribute(serviceName).ConnectionStringBuilder[GetDriver(serviceName).GetPropertyNameUser].ToString();
        }

        /// <search>
        /// <summary> 
        /// Restituisce la password corrente
        /// </summary>
        /// <returns> Restituisce il campo Password corrente </returns>
        /// </search>
        public string GetDbPassword(string serviceName)
        {
            if (string.IsNullOrEmpty(GetDriver(serviceName).GetPropertyNamePassword)) return "";
            return GetConnectionAttribute(serviceName).ConnectionStringBuilder[GetDriver(serviceName).GetPropertyNamePassword].ToString();
        }

        /// <search>
        /// <summary>
        /// Restituisce lo schema sulla quale agire
        /// </summary>
        /// <returns>Restituisce il campo Schema corrente</returns>
        /// </search>
        public string GetSchema(string serviceName)
        {
            if (string.IsNullOrEmpty(GetDriver(serviceName).GetPropertyNameSchema)) return "";
            return GetConnectionAttribute(serviceName).ConnectionStringBuilder[GetDriver(serviceName).GetPropertyNameSchema].ToString();
        }

        /// <search>
        /// <summary> 
        /// Restituisce l'obbiet stringbuilder 
        /// </summary>
        /// <returns> Restituisce lo stringbuilder </returns>
        /// </search>
        public DbConnectionStringBuilder GetConnectionStringBuilder(string serviceName)
        {
            return GetConnectionAttribute(serviceName).ConnectionStringBuilder;
        }

        /// <summary>
        /// Restituisce il parametro di configurazione della connecton string corrente alla quale è stata aggiunta
        /// la parte custom. Ad esempio per oracle funziona con la parte "USER ID=...".
        /// </summary>
        /// <returns></returns>
        public string GetCustomParam(string serviceName)
        {
            return GetConnectionAttribute(serviceName).CustomParam;
        }


        #endregion
        /// <summary>
        /// Only one manager can be active; a second Start before Dispose throws.
        /// </summary>
        internal void Start()
        {
            if (dataManager != null)
            {
                throw new Exception("Impossibile avviare un nuovo provider se non si dispone quello corrente");
            }
            foreach (var serviceName in link.Keys)
            {
                foreach (var linkDb in link[serviceName])
                {
                    // GetService must already know every linked service, so AddService has to come
                    // before Start; a repeated link name in one service is rejected by Add.
                    Connector.GetService(serviceName).ListLinkDb.Add(linkDb.LinkName, linkDb.Id);
                }
            }
            // From here on, CurrentInstance and GetDriver use this instance.
            DataManager = this;
        }

        /// <summary>
        /// Dispose del driver manager
        /// </summary>
        public void Dispose()
        {
            // Pools are cleared before the connector is disposed, because GetDriver still needs
            // the connector to resolve each service type.
            foreach (string key in Connector.GetAllServices().Keys)
                GetDriver(key).ClearAllPools();

            Connector.Dispose();
            if (Disposed != null)
            {
                Disposed(this, "");
            }
            // Clearing the static lets a later access or Start create a new manager.
            DataManager = null;
        }

        /// <summary>
        /// Evento scatenato dopo il dispose delle risorse occupate
        /// </summary>
        public event EventHandler<string> Disposed;

        /// <summary>
        /// Aggiunge un connettore quando lo si definisce all'interno del codice
        /// </summary>
        /// <param name="dbType"></param>
        /// <param name="idConnector"></param>
        /// <param name="connectionString"></param>
        /// <param name="customParam"></param>
        protected void AddConnector(DatabaseType dbType, string idConnector, string connectionString, string customParam)
        {
            Connector.AddConnector(dbType, idConnector, connectionString, customParam);
        }

        /// <summary>
        /// Aggiunge un servizio quando lo si definisce all'interno del codice e non all'interno del file di configurazione.
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="ormTagName"></param>
        /// <param name="contextName"></param>
        protected void AddService(string serviceName, string ormTagName, string contextName)
        {
            DbService dbService = new DbService
            {
                OrmTagName = ormTagName,
                ContextName = contextName
            };
            Connector.AddService(serviceName, dbService);
        }

        /// <summary>
        /// aggiunge un link ad un servizio quando è definito all'interno del codice e non all'interno del file di configurazione.
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="id"></param>
        /// <param name="nameDb"></param>
        protected void AddLink(string serviceName, string id, string nameDb)
        {
            // Links are grouped by service name and kept in the order they were added until Start.
            if (!link.ContainsKey(serviceName))
                link.Add(serviceName, new List<LinkDb> { new LinkDb(nameDb, id) });
            else
            {
                link[serviceName].Add(new LinkDb(nameDb, id));
            }
        }
    }
}
