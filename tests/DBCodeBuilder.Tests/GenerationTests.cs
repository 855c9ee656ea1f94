/*
 * Checks the NHibernate generator against the CB_SHOP schema: each test builds or reads table
 * models, runs the generator and looks for exact fragments of the generated domain class (Code)
 * and mapping class (CodeMapping), with their CRLF and tab layout. xUnit makes one Shop fixture
 * for the class, which recreates the schema before any test runs. It then makes a new
 * GenerationTests instance for each test, so the field models, their relationships and the board
 * are rebuilt every time, and one test's renames or forced keys do not reach the next.
 */
using System;
using DBCodeBuilder.CodeGeneration;
using DBCodeBuilder.CodeGeneration.Domain;
using DBCodeBuilder.CodeGeneration.NHibernateCodeGeneration;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Factories;
using DBCodeBuilder.Core.Models;
using Xunit;

namespace DBCodeBuilder.Tests
{
    public class GenerationTests : IClassFixture<Shop>
    {
        /// <summary>
        /// These initializers read metadata from the database, which the Shop fixture has already
        /// filled by the time xUnit constructs this class.
        /// </summary>
        private readonly TableModel customer = Shop.Model("CUSTOMER"), orders = Shop.Model("ORDERS"), line = Shop.Model("ORDER_LINE"),
            product = Shop.Model("PRODUCT"), profile = Shop.Model("PROFILE"), view = Shop.Model("V_CUSTOMER", DbObjectType.View);

        public GenerationTests()
        {
            // FK_ORD_CUST and FK_PROF_CUST also set GenerateInverse, and the customer checks below
            // expect an orders bag and a profile property on that side.
            Shop.Relationship(orders, customer, "FK_ORD_CUST").GenerateInverse = true;
            Shop.Relationship(line, orders, "FK_LINE_ORD");
            Shop.Relationship(line, product, "FK_LINE_PROD");
            DbRelationship oneToOne = Shop.Relationship(profile, customer, "FK_PROF_CUST");
            oneToOne.RelType = DbRelationshipType.OneToOne;
            oneToOne.GenerateInverse = true;
            // Puts all six models on the shared ModelContainer board; a later Board call in a test
            // replaces them.
            Shop.Board(customer, orders, line, product, profile, view);
        }

        /// <summary>
        /// Returns the generator itself so a test reads Code and CodeMapping from the same run; a
        /// null settings means the defaults.
        /// </summary>
        private static NHibernateMappingGen Generate(TableModel model, MapGenSettings settings = null)
        {
            var generator = (NHibernateMappingGen)MapGeneratorFactory.GetMapGenerator(Orm.NHibernate);
            generator.Generate(model, settings ?? new MapGenSettings());
            return generator;
        }

        [Fact]
        public void KeysWithAndWithoutSequenceAndComposite()
        {
            // CUSTOMER.ID is AUTO_INCREMENT and expects a sequence generator, while PRODUCT.CODE
            // is a plain CHAR key mapped with only its column.
            Assert.Contains("map.Generator(Generators.Sequence, g => g.Params(new { sequence = \"CB_SHOP.ISEQ$$_CUSTOMER\" }));", Generate(customer).CodeMapping);
            Assert.Contains("Id(x => x.CODE, map => map.Column(\"CODE\"));", Generate(product).CodeMapping);

            // ORDER_LINE's key is (ORDER_ID, LINE_NO) and ORDER_ID is also the FK to ORDERS, so
            // that key part is a ManyToOne inside ComposedId, is compared through CbShopOrders.ID
            // in Equals, is hashed as hash * 397 XOR each part, and is not mapped again as a
            // separate ManyToOne.
            var composite = Generate(line);
            Assert.Contains("ComposedId(mapper =>\r\n\t\t\t{\r\n\t\t\t\tmapper.ManyToOne(p => p.CbShopOrders, p => p.Column(\"ORDER_ID\"));\r\n\t\t\t\tmapper.Property(x => x.LINE_NO);", composite.CodeMapping);
            Assert.Contains("if (CbShopOrders.ID == t.CbShopOrders.ID &&\r\n\t\t\t\tLINE_NO == t.LINE_NO ) \r\n", composite.Code);
            Assert.Contains("hash = (hash * 397) ^ CbShopOrders.ID.GetHashCode();\r\n\t\t\thash = (hash * 397) ^ LINE_NO.GetHashCode();", composite.Code);
            Assert.Contains("public virtual CbShopOrders CbShopOrders { get; set; }", composite.Code);
            Assert.DoesNotContain("ManyToOne(x => x.CbShopOrders", composite.CodeMapping);
            // PRICE is a nullable DECIMAL, hence decimal?; a single-column key gets Equals only
            // with GenereteDomainEqualityComparer, and the class name joins owner and table,
            // CB_SHOP plus PRODUCT giving CbShopProduct.
            Assert.Contains("public virtual decimal? PRICE { get; set; }", Generate(product).Code);
            Assert.DoesNotContain("Equals", Generate(product).Code);
            Assert.Contains("public override bool Equals", Generate(product, new MapGenSettings { GenereteDomainEqualityComparer = true }).Code);
            Assert.Contains("public partial class CbShopProduct", Generate(product, new MapGenSettings { GeneretePartialDomain = true }).Code);
        }

        [Fact]
        public void RelationshipsFollowTheUsersNamesAndSettings()
        {
            // The user's class and set names for ORDERS replace the generated ones wherever the
            // customer refers to its orders, while the customer keeps its own generated name.
            orders.UserMapping.ClassName = "Order";
            orders.UserMapping.SetName = "Orders";
            var parent = Generate(customer);

            Assert.Equal("CbShopCustomer", parent.GeneratedClassName);
            Assert.Contains("\t\tpublic CbShopCustomer()\r\n\t\t{\r\n\t\t\tOrders = new List<Order>();\r\n\t\t}", parent.Code);
            Assert.Contains("public virtual IList<Order> Orders { get; set; }", parent.Code);
            Assert.Contains("Bag(x => x.Orders, colmap =>\r\n\t\t\t\t{\r\n\t\t\t\t\tcolmap.Key(map => map.Column(\"CUSTOMER_ID\"));", parent.CodeMapping);
            Assert.Contains("public virtual CbShopProfile CbShopProfile { get; set; }", parent.Code);
            Assert.Contains("m.PropertyReference(typeof(CbShopProfile).GetPropertyOrFieldMatchingName(\"CbShopCustomer\"));", parent.CodeMapping);

            // On the many side CUSTOMER_ID is mapped only through the ManyToOne, and its NOT NULL
            // column gives NotNullable(true).
            var child = Generate(orders);
            Assert.Equal("Order", child.GeneratedClassName);
            Assert.DoesNotContain("CUSTOMER_ID { get", child.Code);
            Assert.Contains("ManyToOne(x => x.CbShopCustomer, map =>\r\n\t\t\t\t{\r\n\t\t\t\t\tmap.Column(\"CUSTOMER_ID\");\r\n\t\t\t\t\tmap.NotNullable(true);\r\n\t\t\t\t\tmap.Cascade(Cascade.None);\r\n\t\t\t\t\tmap.Lazy(LazyRelation.Proxy);", child.CodeMapping);

            // References[0] is FK_ORD_CUST, the only relationship the constructor gives ORDERS;
            // turning it off brings the column back as a plain long property and removes the
            // customer's bag.
            orders.References[0].Generate = false;
            Assert.Contains("public virtual long CUSTOMER_ID { get; set; }", Generate(orders).Code);
            Assert.DoesNotContain("Bag(", Generate(customer).CodeMapping);
        }

        [Fact]
        public void SeveralForeignKeysToTheSameTablesGetTheirOwnNames()
        {
            // With two FKs to CUSTOMER and two to PRODUCT, each property gets its FK column
            // appended, CbShopCustomer plus TO_CUSTOMER for example, and the customer's lists
            // become ListCbShopProductExchange plus FROM_CUSTOMER or TO_CUSTOMER.
            TableModel exchange = Shop.Model("PRODUCT_EXCHANGE");
            Shop.Relationship(exchange, customer, "FK_EXCH_CUST_FROM").GenerateInverse = true;
            Shop.Relationship(exchange, customer, "FK_EXCH_CUST_TO").GenerateInverse = true;
            Shop.Relationship(exchange, product, "FK_EXCH_PROD_GIVEN");
            Shop.Relationship(exchange, product, "FK_EXCH_PROD_TAKEN");
            // Replaces the board with these three models, so the new table sits beside the two
            // tables it references.
            Shop.Board(customer, product, exchange);

            string code = Generate(exchange).Code;
            Assert.Contains("public virtual CbShopCustomer CbShopCustomerTO_CUSTOMER { get; set; }", code);
            Assert.Contains("public virtual CbShopProduct CbShopProductGIVEN_CODE { get; set; }", code);
            Assert.Contains("public virtual CbShopProduct CbShopProductTAKEN_CODE { get; set; }", code);

            var parent = Generate(customer);
            Assert.Contains("public virtual IList<CbShopProductExchange> ListCbShopProductExchangeFROM_CUSTOMER { get; set; }", parent.Code);
            Assert.Contains("Bag(x => x.ListCbShopProductExchangeTO_CUSTOMER, colmap =>\r\n\t\t\t\t{\r\n\t\t\t\t\tcolmap.Key(map => map.Column(\"TO_CUSTOMER\"));", parent.CodeMapping);
        }

        [Fact]
        public void ViewsTakeTheirForcedKeys()
        {
            // V_CUSTOMER has no key, so without a forced key the generator adds an IDFAKE int with
            // an Assigned generator.
            var none = Generate(view);
            Assert.Contains("public virtual int IDFAKE { get; set; }", none.Code);
            Assert.Contains("Id(x => x.IDFAKE, map => map.Generator(Generators.Assigned));", none.CodeMapping);

            // ForcedPrimaryKey lists key columns separated by '|': one name gives a plain Id, two
            // give a composite key with Equals over both.
            view.ForcedPrimaryKey = "ID";
            Assert.Contains("Id(x => x.ID, map => map.Generator(Generators.Assigned));\r\n\t\t\tProperty(x => x.NAME);", Generate(view).CodeMapping);

            view.ForcedPrimaryKey = "ID|NAME";
            var several = Generate(view);
            Assert.Contains("mapper.Property(x => x.ID);\r\n\t\t\t\tmapper.Property(x => x.NAME);", several.CodeMapping);
            Assert.Contains("if (ID == t.ID &&\r\n\t\t\t\tNAME == t.NAME ) ", several.Code);
        }

        [Fact]
        public void GeneratesFromTheDatabaseByName()
        {
            // This overload reads the metadata itself from owner and object name, with no
            // TableModel; BORN is a nullable DATE, hence DateTime?.
            var generator = new NHibernateMappingGen();
            generator.Generate(Shop.Owner, "CUSTOMER", new MapGenSettings());
            Assert.Contains("Table(\"CUSTOMER\");", generator.CodeMapping);
            Assert.Contains("public virtual DateTime? BORN { get; set; }", generator.Code);

            generator.Generate(Shop.Owner, "V_CUSTOMER", new MapGenSettings());
            Assert.Contains("Id(x => x.IDFAKE, map => map.Generator(Generators.Assigned));", generator.CodeMapping);

            // xUnit's Assert.Throws needs exactly Exception, not a subclass, for a name the schema
            // lacks.
            Assert.Throws<Exception>(() => generator.Generate(Shop.Owner, "NOTHING", new MapGenSettings()));
        }

        [Fact]
        public void FileStructureWrapsCodeInNamespaceAndUsings()
        {
            // GetFileStructure gives a wrapper with a {0} placeholder, which string.Format fills
            // with the stored class or mapping code.
            var generator = Generate(customer);
            customer.GeneratedClass = generator.Code;
            customer.GeneratedMapping = generator.CodeMapping;

            string domain = string.Format(generator.GetFileStructure(customer, "Shop.Domain", CodeFileStructure.Domain, null), customer.GeneratedClass);
            Assert.StartsWith("using System;\r\nusing System.Collections.Generic;\r\n\r\nnamespace Shop.Domain\r\n{\r\n\tpublic class CbShopCustomer", domain);
            Assert.EndsWith("\t}\r\n}", domain);

            // Passing the domain namespace puts its using first in the mapping file.
            string mapping = string.Format(generator.GetFileStructure(customer, "Shop.Mapping", CodeFileStructure.Mapping, "Shop.Domain"), customer.GeneratedMapping);
            Assert.StartsWith("using Shop.Domain;\r\nusing NHibernate.Mapping.ByCode;\r\nusing NHibernate.Mapping.ByCode.Conformist;\r\n\r\nnamespace Shop.Mapping\r\n{\r\n", mapping);

            // With no model the domain wrapper starts directly with using
            // System.Collections.Generic.
            string allDomain = generator.GetFileStructure(null, "Shop.Domain", CodeFileStructure.Domain, null);
            Assert.StartsWith("using System.Collections.Generic;\r\n\r\nnamespace Shop.Domain", allDomain);
        }
    }
}
