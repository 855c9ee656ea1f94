/*
 * Checks how the data manager is started, looked up and shut down. Only one manager can be current
 * at a time, and it is built either from the application's config file or from a setup made in
 * code. Parallel runs are turned off for the whole assembly because every test shares the static
 * DataManager.CurrentInstance. The constructor and Dispose both call TestSupport.DisposeCurrent,
 * so each test begins and ends with no current manager.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FenraLin.Data.Core.Driver;
using FenraLin.Data.Core.Enum;
using FenraLin.Data.Core.Factories;
using FenraLin.Data.Core.Interfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenraLin.Data.Core.Tests
{
    public class DataManagerTests : IDisposable
    {
        public DataManagerTests()
        {
            TestSupport.DisposeCurrent();
        }

        public void Dispose()
        {
            TestSupport.DisposeCurrent();
        }

        [Fact]
        public void ConfigFileManagerAnswersLookupsPerService()
        {
            // From the config file, "dev" is the current database and app uses MySql. Its context
            // name is "**" and its custom parameter is empty. Both services get the same lock
            // service.
            IDataManager manager = DataManagerFactory.LoadConfigFromAppConfg();

            Assert.Same(manager, DataManager.CurrentInstance);
            Assert.Equal("dev", manager.CurrentDb);
            Assert.Equal(new[] { "app", "reports" }, manager.GetAllServiceName().OrderBy(s => s));
            Assert.Equal("Server=localhost;Database=ORADICT;User ID=dbcb;Password=dbcb", manager.ConnectionString("app"));
            Assert.Equal(DatabaseType.MySql, manager.GetDbType("app"));
            Assert.Equal("NHIBERNATE", manager.GetOrm("app"));
            Assert.Equal("**", manager.GetContextName("app"));
            Assert.Equal("Reports", manager.GetContextName("reports"));
            Assert.Equal("ORADICT", manager.GetConnectionStringBuilder("app")["Database"]);
            Assert.Equal("", manager.GetCustomParam("app"));
            Assert.Same(manager.GetLockService("app"), manager.GetLockService("reports"));
        }

        [Fact]
        public void CodeSetupBecomesTheCurrentManager()
        {
            // The setup is made for "prod". sales is linked to sql for "test" and to ora for
            // "prod", so the Oracle type and the custom parameter come from the ora connector.
            IDataManagerSetup setup = DataManagerFactory.LoadConfigCustomClass("prod");
            setup.AddConnector(DatabaseType.Oracle, "ora", "Data Source=ORCL;User ID=scott;Password=tiger", "USER ID=scott");
            setup.AddConnector(DatabaseType.SqlServer, "sql", "Data Source=srv", "");
            setup.AddService("sales", "NHibernate", "Sales");
            setup.AddLink("sales", "sql", "test");
            setup.AddLink("sales", "ora", "prod");

            IDataManager manager = setup.GetDataManager();

            Assert.Same(manager, DataManager.CurrentInstance);
            Assert.Same(manager, manager.CurrentIstance);
            Assert.Equal(DatabaseType.Oracle, manager.GetDbType("sales"));
            Assert.Equal("NHibernate", manager.GetOrm("sales"));
            Assert.Equal("Sales", manager.GetContextName("sales"));
            Assert.Equal("USER ID=scott", manager.GetCustomParam("sales"));
        }

        [Fact]
        public void CurrentInstanceRunsTheCallersMainDataManager()
        {
            Assert.Null(TestSupport.Peek());
            // The counter is static, so it is reset before it is used to count Setup calls.
            MainDataManager.SetupRuns = 0;
            // An assembly holding a type that cannot be loaded is brought in first. The lookup
            // must still find MainDataManager.
            TestSupport.LoadAssemblyWithUnloadableType();
            var start = new Barrier(2);
            // The Barrier releases both tasks together, so two first reads of CurrentInstance
            // race. One Setup run and the same instance on both show that it is built once.
            Task<IDataManager>[] firstReads = Enumerable.Range(0, 2).Select(i => Task.Run(() => { start.SignalAndWait(); return DataManager.CurrentInstance; })).ToArray();

            IDataManager manager = firstReads[0].Result;

            Assert.Equal(1, MainDataManager.SetupRuns);
            Assert.Same(manager, firstReads[1].Result);
            Assert.Same(manager, DataManager.CurrentInstance);
            Assert.Equal(DatabaseType.MySql, manager.GetDbType("app"));
        }

        [Fact]
        public void UnknownServiceAndMissingConnectionAreErrors()
        {
            IDataManagerSetup setup = DataManagerFactory.LoadConfigCustomClass("dev");
            setup.AddService("orphan", "NHibernate", "");
            setup.AddLink("orphan", "missing", "dev");
            IDataManager manager = setup.GetDataManager();

            // Both an unknown service and a link to a connector that was never added throw.
            // Assert.Throws needs exactly System.Exception here.
            Assert.Throws<Exception>(() => manager.ConnectionString("nobody"));
            Assert.Throws<Exception>(() => manager.ConnectionString("orphan"));
        }

        [Fact]
        public void SecondStartNeedsDisposeWhichRaisesDisposed()
        {
            IDataManager first = DataManagerFactory.LoadConfigFromAppConfg();
            // While a manager is current, a second start fails by either route.
            Assert.Throws<Exception>(() => DataManagerFactory.LoadConfigFromAppConfg());
            Assert.Throws<Exception>(() => DataManagerFactory.LoadConfigCustomClass("dev").GetDataManager());

            string raised = null;
            first.Disposed += (sender, e) => raised = e;
            first.Dispose();

            // Disposed passes an empty string. After it, a new manager can start and becomes
            // current.
            Assert.Equal("", raised);
            IDataManager second = DataManagerFactory.LoadConfigFromAppConfg();
            Assert.NotSame(first, second);
            Assert.Same(second, DataManager.CurrentInstance);
        }
    }

    /// <summary>The calling application's one IMainDataManager: it activates the config file's manager.</summary>
    public class MainDataManager : IMainDataManager
    {
        /// <summary>
        /// Static so the test can read how many times Setup ran, across threads and instances.
        /// </summary>
        public static int SetupRuns;

        public void Setup()
        {
            SetupRuns++;
            DataManagerFactory.LoadConfigFromAppConfg();
        }
    }
}
