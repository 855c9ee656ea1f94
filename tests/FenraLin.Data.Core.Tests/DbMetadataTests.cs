/*
 * Reads table, view, key and sequence metadata through the "app" service from two schemas built by
 * the fixture. DictionarySchema runs once for the class, through IClassFixture. It first disposes
 * any current manager so DataManager.CurrentInstance builds a fresh one, then runs the whole DDL
 * text as one command. The tests query ALL_USERS and call DbMetadata.GetTable and GetView with
 * owner-qualified names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenraLin.Data.Core.Driver;
using FenraLin.Data.Core.Enum;
using FenraLin.Data.DbMetadataClasses;
using Xunit;

namespace FenraLin.Data.Core.Tests
{
    /// <summary>Two schemas created in the MariaDB behind the Oracle dictionary stand-in.</summary>
    public class DictionarySchema
    {
        /// <summary>
        /// Dropping and recreating both databases makes every run start from the same objects.
        /// ORDERS has a two-column key that SHIPMENT references, plus a key into the other schema,
        /// MD_STOCK.ITEM. CUSTOMER's ID is AUTO_INCREMENT.
        /// </summary>
        public const string Schema =
            "DROP DATABASE IF EXISTS MD_SALES; DROP DATABASE IF EXISTS MD_STOCK; CREATE DATABASE MD_SALES; CREATE DATABASE MD_STOCK;" +
            "CREATE TABLE MD_STOCK.ITEM (CODE CHAR(8) PRIMARY KEY, PRICE DECIMAL(6,2) NULL);" +
            "CREATE TABLE MD_SALES.CUSTOMER (ID INT AUTO_INCREMENT PRIMARY KEY, NAME VARCHAR(40) NOT NULL, NOTES TEXT NULL, PHOTO BLOB NULL, BORN DATETIME NULL, SCORE DOUBLE NULL);" +
            "CREATE TABLE MD_SALES.ORDERS (ORDER_NO INT NOT NULL, LINE SMALLINT NOT NULL, QTY TINYINT NOT NULL, CUSTOMER_ID INT NOT NULL, ITEM_CODE CHAR(8) NULL, PRIMARY KEY (ORDER_NO, LINE)," +
            " CONSTRAINT FK_ORD_CUST FOREIGN KEY (CUSTOMER_ID) REFERENCES MD_SALES.CUSTOMER (ID), CONSTRAINT FK_ORD_ITEM FOREIGN KEY (ITEM_CODE) REFERENCES MD_STOCK.ITEM (CODE));" +
            "CREATE TABLE MD_SALES.SHIPMENT (ID INT PRIMARY KEY, SHIP_ORDER INT NOT NULL, SHIP_LINE SMALLINT NOT NULL," +
            " CONSTRAINT FK_SHIP_ORD FOREIGN KEY (SHIP_ORDER, SHIP_LINE) REFERENCES MD_SALES.ORDERS (ORDER_NO, LINE));" +
            "CREATE VIEW MD_SALES.V_CUSTOMER AS SELECT ID, NAME FROM MD_SALES.CUSTOMER;";

        public DictionarySchema()
        {
            TestSupport.DisposeCurrent();
            // The command's connection is opened here and closed after the batch. All statements
            // are sent in one ExecuteNonQuery.
            using (var command = DataManager.CurrentInstance.CreateCommand("app"))
            {
                command.Connection.Open();
                command.CommandText = Schema;
                command.ExecuteNonQuery();
                command.Connection.Close();
            }
        }
    }

    public class DbMetadataTests : IClassFixture<DictionarySchema>
    {
        [Fact]
        public void CustomQueryListsTheSchemas()
        {
            DataTable users = DbCustom.GetTable("SELECT * FROM ALL_USERS ORDER BY USERNAME ASC", "app");
            var names = users.Rows.Cast<DataRow>().Select(r => (string)r["USERNAME"]).ToList();

            Assert.Contains("MD_SALES", names);
            Assert.Contains("MD_STOCK", names);
            Assert.DoesNotContain("ORADICT", names);
            // Ordinal comparison checks that ORDER BY USERNAME ASC returns the names in plain
            // character order.
            Assert.Equal(names.OrderBy(n => n, StringComparer.Ordinal), names);
        }

        [Fact]
        public void SchemaListsHoldExactlyItsTablesAndViews()
        {
            Assert.Equal(new[] { "CUSTOMER", "ORDERS", "SHIPMENT" }, DbMetadata.GetTableListBySchema("MD_SALES", "app"));
            Assert.Equal(new[] { "V_CUSTOMER" }, DbMetadata.GetViewListBySchema("MD_SALES", "app"));
            Assert.Empty(DbMetadata.GetViewListBySchema("MD_STOCK", "app"));
        }

        [Fact]
        public void TableColumnsKeysAndSequence()
        {
            // All five flags false give no columns, key, foreign keys or sequence. The fourth flag
            // brings in foreign keys that reach other schemas.
            MetaDataTable customer = DbMetadata.GetTable("MD_SALES.CUSTOMER", "app", true, true, true, false, true);

            Assert.Equal(new[] { "ID", "NAME", "NOTES", "PHOTO", "BORN", "SCORE" }, customer.Columns.Select(c => c.Name));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, customer.Columns.Select(c => c.Position));
            // Type mapping shown by CUSTOMER: INT is Long, VARCHAR is Text, TEXT is ByteString,
            // BLOB is ByteArray, DATETIME is DateTime and DOUBLE is Double.
            Assert.Equal(new List<DbHType> { DbHType.Long, DbHType.Text, DbHType.ByteString, DbHType.ByteArray, DbHType.DateTime, DbHType.Double },
                customer.Columns.Select(c => c.DbHType));
            Assert.Equal(new[] { false, false, true, true, true, true }, customer.Columns.Select(c => c.Nullable));
            Assert.Equal(new[] { "ID" }, customer.PrimaryKey.ColumnNames);
            Assert.True(customer.HasSequence);
            // The AUTO_INCREMENT column is reported as a sequence named ISEQ$$_ followed by the
            // table name.
            Assert.Equal("ISEQ$$_CUSTOMER", customer.SequenceName);

            // CUSTOMER's only foreign key is the one ORDERS holds on it. IsParent is false,
            // BaseColumnNames are CUSTOMER's own columns, and Reference points at the referencing
            // table and column.
            MetaDataForeignKey fromOrders = Assert.Single(customer.ForeignKeys);
            Assert.Equal("FK_ORD_CUST", fromOrders.Name);
            Assert.False(fromOrders.IsParent);
            Assert.Equal(new[] { "ID" }, fromOrders.BaseColumnNames);
            Assert.Equal(new[] { "MD_SALES", "ORDERS", "CUSTOMER_ID" }, new[] { fromOrders.Reference.Owner, fromOrders.Reference.TableName, fromOrders.Reference.ColumnNames.Single() });
        }

        [Fact]
        public void CompositeKeyWithForeignKeysBothWays()
        {
            MetaDataTable orders = DbMetadata.GetTable("MD_SALES.ORDERS", "app", true, true, true, false, true);

            // ORDERS adds SMALLINT as Integer, TINYINT as Short and CHAR as Text.
            Assert.Equal(new List<DbHType> { DbHType.Long, DbHType.Integer, DbHType.Short, DbHType.Long, DbHType.Text }, orders.Columns.Select(c => c.DbHType));
            Assert.Equal(new[] { "ORDER_NO", "LINE" }, orders.PrimaryKey.ColumnNames);
            Assert.False(orders.HasSequence);

            // With the fourth flag false, the key to MD_STOCK.ITEM is left out, so exactly one
            // parent key, to CUSTOMER, remains.
            MetaDataForeignKey toCustomer = orders.ForeignKeys.Single(f => f.IsParent);
            Assert.Equal("FK_ORD_CUST", toCustomer.Name);
            Assert.Equal(new[] { "CUSTOMER_ID" }, toCustomer.BaseColumnNames);
            Assert.Equal("CUSTOMER", toCustomer.Reference.TableName);
            Assert.Equal(new[] { "ID" }, toCustomer.Reference.ColumnNames);

            MetaDataForeignKey fromShipment = orders.ForeignKeys.Single(f => !f.IsParent);
            Assert.Equal("FK_SHIP_ORD", fromShipment.Name);
            Assert.Equal(new[] { "ORDER_NO", "LINE" }, fromShipment.BaseColumnNames);
            Assert.Equal("SHIPMENT", fromShipment.Reference.TableName);
            // The two-column key keeps its columns paired in order: ORDER_NO with SHIP_ORDER and
            // LINE with SHIP_LINE.
            Assert.Equal(new[] { "SHIP_ORDER", "SHIP_LINE" }, fromShipment.Reference.ColumnNames);

            MetaDataTable withOtherSchemas = DbMetadata.GetTable("MD_SALES.ORDERS", "app", true, true, true, true, true);
            Assert.Equal("MD_STOCK", withOtherSchemas.ForeignKeys.Single(f => f.Name == "FK_ORD_ITEM").Reference.Owner);
        }

        [Fact]
        public void FlagsSwitchPartsOff()
        {
            MetaDataTable bare = DbMetadata.GetTable("MD_SALES.CUSTOMER", "app", false, false, false, false, false);

            Assert.Empty(bare.Columns);
            Assert.False(bare.HasPrimaryKey);
            Assert.Empty(bare.ForeignKeys);
            Assert.False(bare.HasSequence);
        }

        [Fact]
        public void ViewColumnsAndMissingNames()
        {
            MetaDataTable view = DbMetadata.GetView("MD_SALES.V_CUSTOMER", "app");

            Assert.Equal(new[] { "ID", "NAME" }, view.Columns.Select(c => c.Name));
            Assert.False(view.HasPrimaryKey);
            // Asking for a table as a view, a view as a table, or a name that does not exist gives
            // null instead of an error.
            Assert.Null(DbMetadata.GetView("MD_SALES.CUSTOMER", "app"));
            Assert.Null(DbMetadata.GetTable("MD_SALES.V_CUSTOMER", "app", true, true, true, false, true));
            Assert.Null(DbMetadata.GetTable("MD_SALES.NOTHING", "app", true, true, true, false, true));
        }
    }
}
