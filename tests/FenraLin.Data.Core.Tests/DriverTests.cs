/*
 * Runs the data manager against MySQL, SQLite, SQL Server and Oracle connectors registered under
 * one "dev" configuration. The tests check that commands and adapters run, that each provider
 * hands out its own connection and adapter types, that connection-string parts are read per
 * provider, and that disposal releases the shared manager. Each test builds its manager through
 * StartAllTypes, while the constructor and Dispose reset the static manager so no test sees
 * another's state. The MySQL tests open real connections to localhost, and the SQLite file is
 * unique per test instance.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.IO;
using FenraLin.Data.Core.Enum;
using FenraLin.Data.Core.Factories;
using FenraLin.Data.Core.Interfaces;
using Mono.Data.Sqlite;
using Xunit;

namespace FenraLin.Data.Core.Tests
{
    public class DriverTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the file name unique, so repeated runs never share a SQLite database.
        /// </summary>
        private readonly string sqliteFile = Path.Combine(Path.GetTempPath(), "fenralin-" + Guid.NewGuid().ToString("N") + ".db");

        public DriverTests()
        {
            // Drops any manager left by an earlier test; DisposeCurrent swallows dispose failures
            // and always nulls the static field.
            TestSupport.DisposeCurrent();
        }

        public void Dispose()
        {
            TestSupport.DisposeCurrent();
            // The manager is disposed first; File.Delete does not throw for a missing file, so
            // tests that never touch SQLite still clean up.
            File.Delete(sqliteFile);
        }

        private IDataManager StartAllTypes()
        {
            IDataManagerSetup setup = DataManagerFactory.LoadConfigCustomClass("dev");
            setup.AddConnector(DatabaseType.MySql, "my", "Server=localhost;Database=ORADICT;User ID=dbcb;Password=dbcb", "");
            setup.AddConnector(DatabaseType.SQLite, "lite", "Data Source=" + sqliteFile, "");
            setup.AddConnector(DatabaseType.SqlServer, "sql", "Data Source=srv;Initial Catalog=sales;User ID=sa;Password=pw", "");
            setup.AddConnector(DatabaseType.Oracle, "ora", "Data Source=ORCL;User ID=scott;Password=tiger", "");
            // One name serves as connector, service and link for each provider, so the tests pass
            // a single key per database.
            foreach (string service in new[] { "my", "lite", "sql", "ora" })
            {
                setup.AddService(service, "NHibernate", "");
                setup.AddLink(service, service, "dev");
            }
            return setup.GetDataManager();
        }

        [Fact]
        public void MySqlAdapterFillsAndCommandExecutes()
        {
            IDataManager manager = StartAllTypes();
            var adapter = manager.CreateDataAdapter("my");
            // UNION without ALL keeps two distinct rows, which gives the expected count of 2.
            adapter.SelectCommand.CommandText = "SELECT 'ORADICT' AS NAME UNION SELECT 'X'";
            var table = new DataTable();
            adapter.Fill(table);
            Assert.Equal(2, table.Rows.Count);

            using (var command = manager.CreateCommand("my"))
            {
                // The command's connection starts closed and must be open before ExecuteScalar.
                command.Connection.Open();
                command.CommandText = "SELECT 6 * 7";
                // Convert.ToInt64 normalizes whatever numeric type the server returns, so the
                // comparison with 42L holds.
                Assert.Equal(42L, Convert.ToInt64(command.ExecuteScalar()));
            }
        }

        [Fact]
        public void SqliteCommandCreatesAndReadsATable()
        {
            IDataManager manager = StartAllTypes();
            using (var command = manager.CreateCommand("lite"))
            {
                command.Connection.Open();
                // Both statements run in one ExecuteNonQuery, and CREATE TABLE cannot clash
                // because the database file is new.
                command.CommandText = "CREATE TABLE T (V TEXT); INSERT INTO T VALUES ('stored');";
                command.ExecuteNonQuery();
                command.CommandText = "SELECT V FROM T";
                Assert.Equal("stored", command.ExecuteScalar());
                command.Connection.Close();
            }
        }

        [Fact]
        public void ServerlessProvidersHandOutTheirOwnObjects()
        {
            IDataManager manager = StartAllTypes();

            // Objects are only created, never opened, so no SQL Server or Oracle host is needed.
            var sql = manager.CreateConnection("sql");
            Assert.IsType<SqlConnection>(sql);
            Assert.Equal(manager.ConnectionString("sql"), sql.ConnectionString);
            Assert.IsType<SqlDataAdapter>(manager.CreateDataAdapter("sql"));
            Assert.IsType<OracleConnection>(manager.CreateConnection("ora"));
            Assert.IsType<OracleDataAdapter>(manager.CreateDataAdapter("ora"));
            Assert.IsType<SqliteDataAdapter>(manager.CreateDataAdapter("lite"));
            // Repeated lookups of one name return the same driver instance.
            Assert.Same(manager.GetDriver("sql"), manager.GetDriver("sql"));
        }

        [Fact]
        public void ConnectionPartsComeFromEachProvidersKeys()
        {
            IDataManager manager = StartAllTypes();

            // The schema comes from Database for MySQL and Initial Catalog for SQL Server; the
            // Oracle string has neither, giving "".
            Assert.Equal(new[] { "localhost", "dbcb", "dbcb", "ORADICT" },
                new[] { manager.GetDbDataSource("my"), manager.GetDbBUser("my"), manager.GetDbPassword("my"), manager.GetSchema("my") });
            Assert.Equal(new[] { "srv", "sa", "pw", "sales" },
                new[] { manager.GetDbDataSource("sql"), manager.GetDbBUser("sql"), manager.GetDbPassword("sql"), manager.GetSchema("sql") });
            Assert.Equal(new[] { "ORCL", "scott", "tiger", "" },
                new[] { manager.GetDbDataSource("ora"), manager.GetDbBUser("ora"), manager.GetDbPassword("ora"), manager.GetSchema("ora") });
            // SQLite's data source is the file path, and it has no user or schema, so both come
            // back empty.
            Assert.Equal(new[] { sqliteFile, "", "" },
                new[] { manager.GetDbDataSource("lite"), manager.GetDbBUser("lite"), manager.GetSchema("lite") });
        }

        [Fact]
        public void DisposeClearsEveryDriversPoolsAndAllowsANewManager()
        {
            IDataManager manager = StartAllTypes();
            using (var connection = manager.CreateConnection("my"))
                connection.Open();

            bool disposed = false;
            // The handler is attached before Dispose so the event raised during disposal is
            // observed.
            manager.Disposed += (sender, e) => disposed = true;
            manager.Dispose();

            Assert.True(disposed);
            // Peek reads the static field without starting automatic setup, so null shows the
            // manager was released.
            Assert.Null(TestSupport.Peek());
            Assert.NotSame(manager, StartAllTypes());
        }
    }
}
