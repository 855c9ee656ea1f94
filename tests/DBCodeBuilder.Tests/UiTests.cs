/*
 * Drives the designer window end to end. Each test gets a new Main_Designer and reaches its
 * private fields and handlers through the Ui helpers. It drops database objects from the selector
 * onto the diagram, then reads back the form's tables list, the NShape diagram and the generated
 * code, because one action changes all three. Modal dialogs are answered through Ui.WithDialogs,
 * and one test moves the real mouse with xdotool. The Shop fixture is shared by the whole class,
 * while each form is disposed after its test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Alsing.SourceCode;
using Dataweb.NShape;
using Dataweb.NShape.Advanced;
using Dataweb.NShape.GeneralShapes;
using Dataweb.NShape.SoftwareArchitectureShapes;
using Dataweb.NShape.WinFormsUI;
using DBCodeBuilder.Core.Classes;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Models;
using DBCodeBuilder.UI;
using Xunit;
using Label = Dataweb.NShape.GeneralShapes.Label;

namespace DBCodeBuilder.Tests
{
    /// <summary>The program's window under Xvfb, driven through its own controls and handlers.</summary>
    public class UiTests : IClassFixture<Shop>, IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test starts from its own empty
        /// designer window.
        /// </summary>
        private readonly Main_Designer form = new Main_Designer();
        private readonly Display display;
        private readonly Map_Props props;

        /// <summary>
        /// Showing the form and pumping messages lets its start-up work run before any field is
        /// read. The display and property panel are cached because almost every test uses them.
        /// btnSplit is checked and F4 goes through the form's own KeyUp handler.
        /// MenusDialogsKeysAndToggles relies on this start, expecting tabMapProp selected and
        /// Panel2 expanded.
        /// </summary>
        public UiTests()
        {
            form.Show();
            Application.DoEvents();
            display = Ui.Get<Display>(form, "dspTables");
            props = Ui.Get<Map_Props>(form, "map_Props1");
            Ui.Get<CheckBox>(form, "btnSplit").Checked = true;
            Ui.Call(form, "Main_Designer_KeyUp", form, new KeyEventArgs(Keys.F4));
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// The field is read by reflection on every access, so the property follows the form even
        /// when New or Load assign it a different list.
        /// </summary>
        private List<TableModel> Tables
        {
            get { return Ui.Get<List<TableModel>>(form, "tables"); }
        }

        private string Code
        {
            // Assertions match substrings of this text, so any tabs and CRLFs in expected
            // fragments must match the generator exactly.
            get { return Ui.Get<SyntaxDocument>(form, "syntaxDocument").Text; }
        }

        /// <summary>
        /// An entity is matched by its Tag, which holds the table name and does not change when the
        /// displayed class name is edited. Single throws if the table is on the board zero times or
        /// twice.
        /// </summary>
        private EntitySymbol Entity(string table)
        {
            return display.Diagram.Shapes.OfType<EntitySymbol>().Single(e => (string)e.Tag == table);
        }

        [Fact]
        public void StartListsSchemasAndBrowsingFilters()
        {
            var schemas = Ui.Get<ComboBox>(Ui.Get<ObjectSelector_Designer>(form, "objectSelector"), "cmBoxSchema");
            var names = schemas.Items.Cast<System.Data.DataRowView>().Select(r => r["USERNAME"].ToString()).ToList();
            // The schema list starts with an empty entry, and ORADICT must not be offered.
            Assert.Equal("", names[0]);
            Assert.Contains(Shop.Owner, names);
            Assert.DoesNotContain("ORADICT", names);

            // Each call re-selects the schema and type, so every listing reflects the filter text
            // in force at that moment. SubItems[1] is the column holding the object name.
            Func<string, IEnumerable<string>> listed = type => Ui.Browse(form, Shop.Owner, type).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text);
            Assert.Equal(new[] { "CUSTOMER", "ORDERS", "ORDER_LINE", "PRODUCT", "PRODUCT_EXCHANGE", "PROFILE" }, listed("Tables"));
            Assert.Equal(new[] { "V_CUSTOMER" }, listed("Views"));
            // For All, the expected 7 is the six tables plus the one view.
            Assert.Equal(7, listed("All").Count());

            // The lowercase text "order" keeps ORDERS and ORDER_LINE, so the filter ignores case.
            Ui.Get<TextBox>(Ui.Get<ObjectSelector_Designer>(form, "objectSelector"), "txtFiltro").Text = "order";
            Assert.Equal(new[] { "ORDERS", "ORDER_LINE" }, listed("All"));
        }

        [Fact]
        public void ListTakesClicksAfterItsLastRowWasDraggedAway()
        {
            // Moving the form to the screen origin keeps the computed screen points on the
            // display.
            form.Location = Point.Empty;
            var list = Ui.Browse(form, Shop.Owner, "All");
            Application.DoEvents();
            // The press point is 50 px into the last row of the All list and halfway down it. The
            // assertions show that this row is V_CUSTOMER.
            Rectangle last = list.Items[list.Items.Count - 1].Bounds;
            Point from = list.PointToScreen(new Point(last.X + 50, last.Y + last.Height / 2));
            Point to = display.PointToScreen(new Point(200, 150));
            Point empty = list.PointToScreen(new Point(50, list.ClientSize.Height - 20));
            var faults = new List<Exception>();
            // While the mouse is moving, exceptions from event handlers reach
            // Application.ThreadException instead of this test, so they are collected and checked
            // afterwards. The handler is removed in finally so it cannot outlive the test.
            ThreadExceptionEventHandler caught = (sender, e) => faults.Add(e.Exception);
            Application.ThreadException += caught;
            try
            {
                // The button goes down on the row, moves 20 px right to start the drag, passes a
                // midpoint (halfway in x, at the target's y), reaches the target and is released.
                // After a one-second pause it clicks the empty strip 20 px above the list's
                // bottom.
                Ui.XdoTool(string.Format("mousemove {0} {1} mousedown 1 sleep 0.3 mousemove {2} {1} sleep 0.3 mousemove {3} {4} sleep 0.3 mousemove {5} {6} sleep 0.3 mouseup 1 sleep 1 mousemove {7} {8} click 1 sleep 0.5",
                    from.X, from.Y, from.X + 20, (from.X + to.X) / 2, to.Y, to.X, to.Y, empty.X, empty.Y));
            }
            finally
            {
                Application.ThreadException -= caught;
            }
            Assert.Empty(faults);
            Assert.Equal(new[] { "V_CUSTOMER" }, Tables.Select(t => t.Name));
            // The list held 7 items before the drag. The object now on the board is no longer
            // listed, which leaves 6.
            Assert.Equal(6, list.Items.Count);
        }

        [Fact]
        public void DroppedObjectsAreDrawnLinkedAndGenerated()
        {
            Ui.Drop(form, new Point(100, 100), "CUSTOMER", "ORDERS", "V_CUSTOMER");

            Assert.Equal(new[] { "CUSTOMER", "ORDERS", "V_CUSTOMER" }, Tables.Select(t => t.Name).OrderBy(n => n));
            var boxes = display.Diagram.Shapes.OfType<EntitySymbol>().Select(e => e.GetBoundingRectangle(true)).ToList();
            Assert.Equal(3, boxes.Count);
            // No two bounding boxes intersect, so the three entities dropped together are laid out
            // apart.
            Assert.DoesNotContain(boxes, a => boxes.Any(b => a != b && a.IntersectsWith(b)));
            // Both shapes for the ORDERS to CUSTOMER key share the tag "ORDERS|CUSTOMER". The
            // suffix R marks the line and L marks the label.
            Assert.Equal("ORDERS|CUSTOMERR", Assert.Single(display.Diagram.Shapes.OfType<RectangularLine>()).Tag);
            Assert.Equal("ORDERS|CUSTOMERL", Assert.Single(display.Diagram.Shapes.OfType<Label>()).Tag);
            Assert.Contains("public class CbShopOrders", Code);
            Assert.Contains("public class CbShopVCustomer", Code);
            // Three of the 7 objects are on the board, so 4 remain in the selector.
            Assert.Equal(4, Ui.Browse(form, Shop.Owner, "All").Items.Count);

            Point at = new Point(300, 120);
            int x, y;
            // The control point is converted to diagram coordinates so it can be compared with the
            // placement stored for the dropped table.
            display.ControlToDiagram(at.X, at.Y, out x, out y);
            Ui.Drop(form, at, "PRODUCT");
            Assert.Equal(new Point(x, y), Tables.Single(t => t.Name == "PRODUCT").ShapePlacementInfo.Location);
            Assert.Equal(4, display.Diagram.Shapes.OfType<EntitySymbol>().Count());
        }

        /// <summary>
        /// Selecting one entity limits the generated code to that table, which is why ORDERS
        /// disappears from it.
        /// </summary>
        [Fact]
        public void SelectedTableSavesClassNameCollectionNameAndForcedKeys()
        {
            Ui.Drop(form, new Point(100, 100), "CUSTOMER", "ORDERS", "V_CUSTOMER");
            display.SelectShape(Entity("CUSTOMER"), false);
            Assert.Contains("public class CbShopCustomer", Code);
            Assert.DoesNotContain("CbShopOrders", Code);

            // Saving copies the class name to the shape text and the collection name to
            // UserMapping.SetName. The code then holds a property typed and named by the new
            // class.
            Ui.Get<TextBox>(props, "txtClassName").Text = "Client";
            Ui.Get<TextBox>(props, "txtCollectionName").Text = "Clients";
            Ui.Click(props, "btnSave");
            Assert.Equal("Client", Entity("CUSTOMER").Text);
            Assert.Equal("Clients", Tables.Single(t => t.Name == "CUSTOMER").UserMapping.SetName);
            Assert.Contains("public virtual Client Client { get; set; }", Code);

            display.SelectShape(Entity("V_CUSTOMER"), false);
            Assert.True(Ui.Get<Panel>(props, "pnlView").Visible);
            // A view shows pnlView for choosing key fields. btnAddKeyField adds cmbKeyField2 to
            // pnlFlow, and the chosen keys are saved joined by "|".
            Ui.Get<ComboBox>(props, "cmbKeyField1").SelectedItem = "ID";
            Ui.Click(props, "btnAddKeyField");
            Ui.Get<FlowLayoutPanel>(props, "pnlFlow").Controls.Find("cmbKeyField2", false).OfType<ComboBox>().Single().SelectedItem = "NAME";
            Ui.Click(props, "btnSave");
            Assert.Equal("ID|NAME", Tables.Single(t => t.Name == "V_CUSTOMER").ForcedPrimaryKey);
            Assert.Contains("mapper.Property(x => x.NAME);", Code);

            // A key box added and left empty is no repeated key; a table then keeps its own key.
            Ui.Click(props, "btnAddKeyField");
            // An empty result means no modal dialog opened during the save. The OK answer is there
            // only so that a message box could not block the test.
            Assert.Empty(Ui.WithDialogs(() => Ui.Click(props, "btnSave"), Ui.Press("OK")));
            Assert.Equal("ID|NAME", Tables.Single(t => t.Name == "V_CUSTOMER").ForcedPrimaryKey);
            display.SelectShape(Entity("CUSTOMER"), false);
            Ui.Click(props, "btnSave");
            Assert.Equal("", Tables.Single(t => t.Name == "CUSTOMER").ForcedPrimaryKey);
        }

        [Fact]
        public void SelectedRelationshipLabelEditsTheRelationship()
        {
            Ui.Drop(form, new Point(100, 100), "CUSTOMER", "ORDERS");
            var line = display.Diagram.Shapes.OfType<RectangularLine>().Single();
            var label = display.Diagram.Shapes.OfType<Label>().Single();

            // Selecting the label also selects the line it describes, and the line comes last in
            // the selection.
            display.SelectShape(label, false);
            Assert.Same(line, display.SelectedShapes.Last());
            Ui.Get<ComboBox>(props, "cmbRelType").SelectedItem = "OneToOne";
            Ui.Get<ComboBox>(props, "cmbCascStyleDirect").SelectedItem = "All";
            Ui.Get<CheckBox>(props, "chkGenInverse").Checked = true;
            Ui.Get<CheckBox>(props, "chkLazyDirect").Checked = false;
            Ui.Click(props, "btnRelInfoSave");

            DbRelationship relationship = Tables.Single(t => t.Name == "ORDERS").References.Single();
            Assert.Equal(DbRelationshipType.OneToOne, relationship.RelType);
            Assert.True(relationship.GenerateInverse);
            // OneToOne changes the label to "<-1...1->", and the generated inverse adds a start
            // arrow to the line.
            Assert.Equal("<-1...1->", label.Text);
            Assert.True(line.StartCapStyle.Arrow);
            Assert.Contains("map.Cascade(Cascade.All);\r\n\t\t\t\t\tmap.Lazy(LazyRelation.NoLazy);", Code);
            Assert.Contains("OneToOne(x => x.CbShopOrders", Code);

            display.SelectShape(line, false);
            Ui.Get<CheckBox>(props, "chkGenerate").Checked = false;
            Ui.Click(props, "btnRelInfoSave");
            // With generation switched off, the line is drawn in the RelNotGenerated style and the
            // code keeps the plain key column instead of a reference.
            Assert.Equal("RelNotGenerated", line.LineStyle.Name);
            Assert.Contains("public virtual long CUSTOMER_ID { get; set; }", Code);

            // Two foreign keys draw two lines between the same tables.
            Ui.Drop(form, new Point(400, 100), "PRODUCT_EXCHANGE");
            // Both keys give lines with the same tag, and First takes one of them. Saving it
            // produces a property whose name extends the class name, as the assertion below shows.
            display.SelectShape(display.Diagram.Shapes.OfType<RectangularLine>().First(l => (string)l.Tag == "PRODUCT_EXCHANGE|CUSTOMERR"), false);
            Ui.Click(props, "btnRelInfoSave");
            Assert.Contains("public virtual CbShopCustomer CbShopCustomerTO_CUSTOMER { get; set; }", Code);
        }

        [Fact]
        public void MovedOrRenamedEntityKeepsItsPlacementAndName()
        {
            Ui.Drop(form, new Point(100, 100), "CUSTOMER", "ORDERS");
            EntitySymbol customer = Entity("CUSTOMER");
            var repository = Ui.Get<CachedRepository>(form, "cachedRepository");

            // Update feeds the edited shape back through the repository. A new position reaches
            // ShapePlacementInfo, and new text reaches UserMapping.ClassName and the code.
            customer.X += 250;
            repository.Update(customer);
            Assert.Equal(new Point(customer.X, customer.Y), Tables.Single(t => t.Name == "CUSTOMER").ShapePlacementInfo.Location);

            customer.Text = "Buyer";
            repository.Update(customer);
            Assert.Equal("Buyer", Tables.Single(t => t.Name == "CUSTOMER").UserMapping.ClassName);
            Assert.Contains("public virtual Buyer Buyer { get; set; }", Code);

            customer.Text = "Client";
            // A batch that also contains the line still applies the entity's rename.
            repository.Update(new Shape[] { display.Diagram.Shapes.OfType<RectangularLine>().Single(), customer });
            Assert.Equal("Client", Tables.Single(t => t.Name == "CUSTOMER").UserMapping.ClassName);
        }

        [Fact]
        public void DeletedShapesLeaveTheBoard()
        {
            Ui.Drop(form, new Point(100, 100), "CUSTOMER", "ORDERS");
            display.SelectShape(Entity("ORDERS"), false);

            // OnKeyDown is protected on the display, so the Delete key is sent by reflection.
            Ui.Call(display, "OnKeyDown", new KeyEventArgs(Keys.Delete));

            Assert.Equal(new[] { "CUSTOMER" }, Tables.Select(t => t.Name));
            // Deleting ORDERS also removes the line and label that joined it to CUSTOMER. The
            // table then returns to the selector's list.
            Assert.Empty(display.Diagram.Shapes.Where(s => !(s is EntitySymbol)));
            Assert.DoesNotContain("CbShopOrders", Code);
            Assert.Contains("ORDERS", Ui.Browse(form, Shop.Owner, "All").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

            Ui.Drop(form, new Point(300, 100), "PRODUCT", "PRODUCT_EXCHANGE");
            display.SelectShape(Entity("PRODUCT"), false);
            Ui.Call(display, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            // After PRODUCT is deleted, only the labels of PRODUCT_EXCHANGE's two keys to CUSTOMER
            // are left.
            Assert.Equal(new[] { "PRODUCT_EXCHANGE|CUSTOMERL", "PRODUCT_EXCHANGE|CUSTOMERL" }, display.Diagram.Shapes.OfType<Label>().Select(l => (string)l.Tag));
        }

        [Fact]
        public void SavedCodeGoesIntoTheSaveFolder()
        {
            Ui.Drop(form, new Point(100, 100), "CUSTOMER", "ORDERS");
            SessionInfo settings = SessionInfo.Instance;
            // A folder named with a new Guid keeps this run's files apart from any other run's
            // files.
            string folder = Path.Combine(Path.GetTempPath(), "dbcb-" + Guid.NewGuid().ToString("N"));
            settings.SaveFolder = folder;
            try
            {
                // In DistinctFile mode each class gets its own file, wrapped in the domain
                // namespace. The mapping files import that namespace.
                settings.FileSaveMode = SaveMode.DistinctFile;
                Ui.Get<TextBox>(form, "txtDomainNamespace").Text = "Shop.Domain";
                Ui.Get<TextBox>(form, "txtMappingNamespace").Text = "Shop.Mapping";
                Ui.Click(form, "tuttoToolStripMenuItem1");
                Assert.StartsWith("using System;\r\n\r\nnamespace Shop.Domain\r\n{\r\n\tpublic class CbShopCustomer", File.ReadAllText(Path.Combine(folder, "CbShopCustomer.cs")));
                Assert.Contains("using Shop.Domain;", File.ReadAllText(Path.Combine(folder, "CbShopOrdersMap.cs")));
                Assert.True(Ui.Get<Panel>(form, "pnlShowSave").Visible);

                // The folder is emptied before switching modes, so the File.Exists checks can see
                // only what the single-file saves write.
                Directory.Delete(folder, true);
                settings.FileSaveMode = SaveMode.SingleFile;
                Ui.Get<TextBox>(form, "txtDomainNamespace").Text = "";
                Ui.Click(form, "domainToolStripMenuItem1");
                string domain = File.ReadAllText(Path.Combine(folder, "AllDomain.cs"));
                // With an empty namespace, AllDomain.cs starts straight at the first class with no
                // using or namespace lines. The domain item writes no mapping file.
                Assert.StartsWith("\tpublic class CbShopCustomer", domain);
                Assert.Contains("public class CbShopOrders", domain);
                Assert.DoesNotContain("ClassMapping", domain);
                Assert.False(File.Exists(Path.Combine(folder, "AllMapping.cs")));
                Assert.False(File.Exists(Path.Combine(folder, "CbShopCustomer.cs")));

                Ui.Click(form, "mAppingToolStripMenuItem1");
                // The mapping item writes AllMapping.cs and leaves AllDomain.cs unchanged.
                Assert.Equal(domain, File.ReadAllText(Path.Combine(folder, "AllDomain.cs")));
                Assert.StartsWith("using NHibernate.Mapping.ByCode;", File.ReadAllText(Path.Combine(folder, "AllMapping.cs")));
                Assert.Contains("public class CbShopOrdersMap", File.ReadAllText(Path.Combine(folder, "AllMapping.cs")));
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
                // The singleton field is cleared so the next access builds a fresh SessionInfo.
                // Without this, this test's folder and save mode would carry into other tests.
                typeof(SessionInfo).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            }
        }

        [Fact]
        public void SavedConfigurationLoadsBackWithItsChecks()
        {
            Ui.Drop(form, new Point(100, 100), "CUSTOMER", "ORDERS");
            Tables.Single(t => t.Name == "ORDERS").UserMapping.ClassName = "Order";
            Ui.Get<TextBox>(form, "txtDomainNamespace").Text = "Shop.Domain";
            Point placed = Tables.Single(t => t.Name == "CUSTOMER").ShapePlacementInfo.Location;
            string file = Path.Combine(Path.GetTempPath(), "dbcb-" + Guid.NewGuid().ToString("N") + ".config");

            // Answers go in order: the file dialog gets the path and is confirmed, then the
            // message box gets OK. said[1] is therefore the message text.
            var said = Ui.WithDialogs(() => Ui.Click(form, "salvaConfigurazioneToolStripMenuItem"), Ui.File(file), Ui.Press("OK"));
            Assert.Contains("Configuration save succesfull.", said[1]);
            Ui.Click(form, "nuovoToolStripMenuItem");
            Assert.Empty(Tables);

            Ui.WithDialogs(() => Ui.Click(form, "caricaConfigurazioneToolStripMenuItem"), Ui.File(file));
            Assert.Equal(new[] { "CUSTOMER", "ORDERS" }, Tables.Select(t => t.Name).OrderBy(n => n));
            // Loading restores positions, class names, the namespace, the generated code and the
            // relationship line.
            Assert.Equal(placed, new Point(Entity("CUSTOMER").X, Entity("CUSTOMER").Y));
            Assert.Equal("Order", Entity("ORDERS").Text);
            Assert.Equal("Shop.Domain", Ui.Get<TextBox>(form, "txtDomainNamespace").Text);
            Assert.Contains("public class Order", Code);
            Assert.Single(display.Diagram.Shapes.OfType<RectangularLine>());

            // New asks before discarding the board, and answering No leaves both tables.
            said = Ui.WithDialogs(() => Ui.Click(form, "nuovoToolStripMenuItem"), Ui.Press("No"));
            Assert.Contains("discarding the changes", said[0]);
            Assert.Equal(2, Tables.Count);

            ConfigSetup config = ConfigSetup.LoadConfig(file);
            config.tables.Add(new TableModel { Owner = Shop.Owner, Name = "GONE" });
            config.Save(file);
            said = Ui.WithDialogs(() => Ui.Click(form, "caricaConfigurazioneToolStripMenuItem"), Ui.File(file), Ui.Press("OK"));
            // The message names the missing table qualified by its owner, and that table is
            // skipped while the rest load.
            Assert.Contains("CB_SHOP.GONE", said[1]);
            Assert.DoesNotContain("GONE", Tables.Select(t => t.Name));

            config.Version = "1.0";
            config.Save(file);
            said = Ui.WithDialogs(() => Ui.Click(form, "caricaConfigurazioneToolStripMenuItem"), Ui.File(file), Ui.Press("OK"));
            // An unsupported version is rejected before anything is replaced, so the two loaded
            // tables stay.
            Assert.Contains("Not supported configuration version", said[1]);
            Assert.Equal(2, Tables.Count);

            config.Version = "2.0";
            config.Owner = "NO_SUCH_SCHEMA";
            config.Save(file);
            said = Ui.WithDialogs(() => Ui.Click(form, "caricaConfigurazioneToolStripMenuItem"), Ui.File(file), Ui.Press("OK"));
            Assert.Contains("non-existent schema", said[1]);
            // A missing schema clears the board. The diagram may then be null, which is why the
            // shapes fall back to an empty sequence.
            Assert.Empty(Tables);
            Assert.Empty(display.Diagram?.Shapes ?? Enumerable.Empty<Shape>());
            File.Delete(file);
        }

        [Fact]
        public void MenusDialogsKeysAndToggles()
        {
            Ui.Drop(form, new Point(100, 100), "CUSTOMER", "ORDERS");
            // Clearing MetaData first shows that Refresh fetches it again for every table.
            Tables.ForEach(t => t.MetaData = null);
            Ui.Click(form, "btnRefresh");
            Assert.All(Tables, t => Assert.NotNull(t.MetaData));
            Assert.Equal(2, display.Diagram.Shapes.OfType<EntitySymbol>().Count());
            Assert.Contains("public class CbShopOrders", Code);

            var said = Ui.WithDialogs(() => Ui.Click(form, "versioneToolStripMenuItem"), Ui.Press("OK"));
            // Each entry in said has the form "title: text", so this is the About box with the
            // title Version.
            Assert.StartsWith("Version: DBCodeBuilder Version 2.0.0", said[0]);
            said = Ui.WithDialogs(() => Ui.Click(form, "configurazioneToolStripMenuItem"), Ui.Press("Cancel"));
            Assert.StartsWith("Options: ORM:", said[0]);

            Assert.Equal("tabMapProp", Ui.Get<TabControl>(form, "tbcToolbox").SelectedTab.Name);
            Ui.Call(form, "Main_Designer_KeyUp", form, new KeyEventArgs(Keys.F7));
            // F7 switches the toolbox to the code tab. Unchecking btnSplit then collapses the
            // toolbox pane.
            Assert.Equal("tabCode", Ui.Get<TabControl>(form, "tbcToolbox").SelectedTab.Name);
            Assert.False(Ui.Get<SplitContainer>(form, "splDesignerToolbox").Panel2Collapsed);
            Ui.Get<CheckBox>(form, "btnSplit").Checked = false;
            Assert.True(Ui.Get<SplitContainer>(form, "splDesignerToolbox").Panel2Collapsed);

            // The layouter is opened through the form's private GraphicHelper, and a layout is
            // applied before the dialog is closed.
            Ui.Call(Ui.Get<object>(form, "GraphicHelper"), "PopupLayouter", form);
            LayoutDialog layout = Application.OpenForms.OfType<LayoutDialog>().Single();
            Ui.All(layout).OfType<Button>().First(b => b.Text == "Repulsion layout").PerformClick();
            layout.Close();

            Ui.Click(form, "nuovoToolStripMenuItem");
            Assert.Empty(Tables);
            Assert.Empty(display.Diagram?.Shapes ?? Enumerable.Empty<Shape>());
            Ui.Click(form, "esciToolStripMenuItem1");
            Assert.True(form.IsDisposed || !form.Visible);
        }
    }
}
