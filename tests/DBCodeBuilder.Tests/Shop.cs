/*
 * Builds the CB_SHOP test schema and the table models that the generation tests feed to the
 * generator. Its constructor, run once per test class as an xUnit class fixture, drops and
 * recreates the database with one multi-statement script. Model reads an object's metadata through
 * DbMetadata, Relationship attaches a foreign key the way the board does, and Board puts models on
 * the static ModelContainer board. Because the schema is recreated and the board and session
 * settings are shared static state, test parallelization is turned off for the whole assembly.
 */
using System.Collections.Generic;
using System.Linq;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Models;
using FenraLin.Data;
using FenraLin.Data.Core.Driver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DBCodeBuilder.Tests
{
    /// <summary>The CB_SHOP schema, created in the MariaDB behind the Oracle dictionary stand-in.</summary>
    public class Shop
    {
        public const string Owner = "CB_SHOP";

        /// <summary>
        /// Statements run in order, so each referenced table comes before the table whose FK names
        /// it, and the view comes after CUSTOMER. The tables cover an AUTO_INCREMENT key, a CHAR
        /// key, a composite key, a one-to-one key and two pairs of FKs to the same tables.
        /// </summary>
        private const string Schema =
            "DROP DATABASE IF EXISTS CB_SHOP; CREATE DATABASE CB_SHOP; USE CB_SHOP;" +
            "CREATE TABLE CUSTOMER (ID INT AUTO_INCREMENT PRIMARY KEY, NAME VARCHAR(40) NOT NULL, BORN DATE NULL);" +
            "CREATE TABLE PRODUCT (CODE CHAR(8) PRIMARY KEY, PRICE DECIMAL(8,2) NULL);" +
            "CREATE TABLE ORDERS (ID INT PRIMARY KEY, CUSTOMER_ID INT NOT NULL, CONSTRAINT FK_ORD_CUST FOREIGN KEY (CUSTOMER_ID) REFERENCES CUSTOMER (ID));" +
            "CREATE TABLE ORDER_LINE (ORDER_ID INT NOT NULL, LINE_NO SMALLINT NOT NULL, PRODUCT_CODE CHAR(8) NULL, PRIMARY KEY (ORDER_ID, LINE_NO)," +
            " CONSTRAINT FK_LINE_ORD FOREIGN KEY (ORDER_ID) REFERENCES ORDERS (ID), CONSTRAINT FK_LINE_PROD FOREIGN KEY (PRODUCT_CODE) REFERENCES PRODUCT (CODE));" +
            "CREATE TABLE PROFILE (CUSTOMER_ID INT PRIMARY KEY, NOTE TEXT NULL, CONSTRAINT FK_PROF_CUST FOREIGN KEY (CUSTOMER_ID) REFERENCES CUSTOMER (ID));" +
            "CREATE TABLE PRODUCT_EXCHANGE (ID INT PRIMARY KEY, FROM_CUSTOMER INT NOT NULL, TO_CUSTOMER INT NOT NULL, GIVEN_CODE CHAR(8) NOT NULL, TAKEN_CODE CHAR(8) NOT NULL," +
            " CONSTRAINT FK_EXCH_CUST_FROM FOREIGN KEY (FROM_CUSTOMER) REFERENCES CUSTOMER (ID), CONSTRAINT FK_EXCH_CUST_TO FOREIGN KEY (TO_CUSTOMER) REFERENCES CUSTOMER (ID)," +
            " CONSTRAINT FK_EXCH_PROD_GIVEN FOREIGN KEY (GIVEN_CODE) REFERENCES PRODUCT (CODE), CONSTRAINT FK_EXCH_PROD_TAKEN FOREIGN KEY (TAKEN_CODE) REFERENCES PRODUCT (CODE));" +
            "CREATE VIEW V_CUSTOMER AS SELECT ID, NAME FROM CUSTOMER;";

        public Shop()
        {
            // The whole script goes in one command, so the connection has to accept several
            // statements at once.
            using (var command = DataManager.CurrentInstance.CreateCommand("app"))
            {
                command.Connection.Open();
                command.CommandText = Schema;
                command.ExecuteNonQuery();
                command.Connection.Close();
            }
        }

        /// <summary>A table or view of the schema with its metadata, as the program reads it on drop.</summary>
        public static TableModel Model(string name, DbObjectType type = DbObjectType.Table)
        {
            return new TableModel
            {
                Owner = Owner,
                Name = name,
                ObjectType = type,
                MetaData = type == DbObjectType.Table ? DbMetadata.GetTable(Owner + "." + name, "app", true, true, true, false, true) : DbMetadata.GetView(Owner + "." + name, "app")
            };
        }

        /// <summary>The relationship that the board adds for a drawn foreign key.</summary>
        public static DbRelationship Relationship(TableModel from, TableModel to, string foreignKey)
        {
            // Defaults to a generated, lazily loaded many-to-one; callers change RelType or
            // GenerateInverse on the returned object.
            var relationship = new DbRelationship
            {
                OriginalTable = from.Name,
                RefOwner = to.Owner,
                RefTable = to.Name,
                NameOfRepresentingFK = foreignKey,
                RelType = DbRelationshipType.ManyToOne,
                Generate = true,
                LazyLoadingDirect = true
            };
            from.References.Add(relationship);
            return relationship;
        }

        public static List<TableModel> Board(params TableModel[] tables)
        {
            // Replaces the whole board, so only the models from the latest call are on it.
            ModelContainer.DrawingTableModels = tables.ToList();
            return ModelContainer.DrawingTableModels;
        }
    }
}
