/*
 * Round-trips the program's saved settings through files: a board configuration (ConfigSetup)
 * written to a temporary file and loaded back, and the per-user session settings that the
 * SessionInfo singleton reads from and writes to a fixed file. The session test clears the
 * singleton's private _instance by reflection so that Instance rebuilds itself from disk. It also
 * saves and restores any existing settings file, so the user's own settings outlive the run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using DBCodeBuilder.Core.Classes;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Models;
using Newtonsoft.Json;
using Xunit;

namespace DBCodeBuilder.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedConfigurationLoadsBackTheBoard()
        {
            // Fills what a saved board must keep: user names, shape placement, a relationship's
            // type and cascade, and a view's '|'-separated forced key.
            var table = new TableModel { Owner = "CB_SHOP", Name = "ORDERS", ForcedPrimaryKey = "" };
            table.UserMapping.ClassName = "Order";
            table.UserMapping.SetName = "Orders";
            table.ShapePlacementInfo = new ShapePlacementInformation { ShapeTag = "ORDERS", Location = new Point(120, 340), Size = new Size(200, 170) };
            table.References.Add(new DbRelationship { OriginalTable = "ORDERS", RefOwner = "CB_SHOP", RefTable = "CUSTOMER", NameOfRepresentingFK = "FK_ORD_CUST", RelType = DbRelationshipType.OneToOne, CascadeStyleDirect = DbCascadeStyle.All, Generate = true });
            var view = new TableModel { Owner = "CB_SHOP", Name = "V_CUSTOMER", ObjectType = DbObjectType.View, ForcedPrimaryKey = "ID|NAME" };
            var config = new ConfigSetup { Version = "2.0", Owner = "CB_SHOP", SelectedObjectType = "All", ModelNamespace = "Shop.Domain", MappingNamespace = "Shop.Mapping" };
            config.tables = new System.Collections.Generic.List<TableModel> { table, view };
            string file = Path.GetTempFileName();

            config.Save(file);
            // Save writes Base64 text rather than plain JSON.
            Assert.True(File.ReadAllText(file).IsBase64String());
            ConfigSetup loaded = ConfigSetup.LoadConfig(file);

            Assert.Equal(new[] { "2.0", "CB_SHOP", "All", "Shop.Domain", "Shop.Mapping" }, new[] { loaded.Version, loaded.Owner, loaded.SelectedObjectType, loaded.ModelNamespace, loaded.MappingNamespace });
            TableModel orders = loaded.tables[0];
            Assert.Equal("Order", orders.UserMapping.ClassName);
            Assert.Equal("Orders", orders.UserMapping.SetName);
            Assert.Equal(new Point(120, 340), orders.ShapePlacementInfo.Location);
            Assert.Equal(new Size(200, 170), orders.ShapePlacementInfo.Size);
            DbRelationship relationship = Assert.Single(orders.References);
            Assert.Equal(DbRelationshipType.OneToOne, relationship.RelType);
            Assert.Equal(DbCascadeStyle.All, relationship.CascadeStyleDirect);
            Assert.Equal("FK_ORD_CUST", relationship.NameOfRepresentingFK);
            Assert.Equal(DbObjectType.View, loaded.tables[1].ObjectType);
            Assert.Equal("ID|NAME", loaded.tables[1].ForcedPrimaryKey);

            // LoadConfig also accepts a plain JSON file serialized directly by Json.NET.
            File.WriteAllText(file, JsonConvert.SerializeObject(config));
            Assert.Equal("V_CUSTOMER", ConfigSetup.LoadConfig(file).tables[1].Name);
            File.Delete(file);
        }

        [Fact]
        public void SessionSettingsStartWithDefaultsAndReadBackWhatWasSaved()
        {
            // Neither the singleton field nor the settings path is public, so both are reached by
            // reflection.
            FieldInfo instance = typeof(SessionInfo).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            string settingsFile = (string)typeof(SessionInfo).GetField("SettingsFilePath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string kept = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
            try
            {
                // With no file and no instance, the first Instance call has to create the defaults
                // and write the file.
                File.Delete(settingsFile);
                instance.SetValue(null, null);

                SessionInfo first = SessionInfo.Instance;
                Assert.True(File.Exists(settingsFile));
                Assert.Equal(SaveMode.DistinctFile, first.FileSaveMode);
                Assert.Equal(SaveAction.Overwrite, first.SaveAction);
                Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), first.SaveFolder);
                Assert.False(first.MapGenSettings.GeneretePartialDomain);

                first.FileSaveMode = SaveMode.SingleFile;
                first.SaveFolder = "/tmp/code";
                first.MapGenSettings.GeneretePartialDomain = true;
                SessionInfo.SaveConfig();
                // Clearing the instance again makes the next Instance read what SaveConfig wrote.
                instance.SetValue(null, null);

                SessionInfo second = SessionInfo.Instance;
                Assert.NotSame(first, second);
                Assert.Equal(SaveMode.SingleFile, second.FileSaveMode);
                Assert.Equal("/tmp/code", second.SaveFolder);
                Assert.True(second.MapGenSettings.GeneretePartialDomain);
            }
            finally
            {
                // Puts back the settings that existed before, or deletes the file the test made,
                // then clears the instance so later code loads from disk again.
                if (kept != null)
                    File.WriteAllText(settingsFile, kept);
                else
                    File.Delete(settingsFile);
                instance.SetValue(null, null);
            }
        }
    }
}
