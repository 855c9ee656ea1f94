using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace DBCodeBuilder.Core.Classes
{
    using DBCodeBuilder.Core.Models;

    /// <summary>
    /// Property names are the JSON keys in saved files. Renaming one means existing files load that
    /// value as null.
    /// </summary>
    internal class ConfigSetup
    {
        /// <summary classname="Version">
        /// Gets or sets the version
        /// </summary>
        public string Version { get; set; }
        /// <summary classname="Owner">
        /// Gets or sets the owner
        /// </summary>
        public string Owner { get; set; }

        /// <summary classname="SelectedObjectType">
        /// Gets or sets the Selected Object Type
        /// </summary>
        public string SelectedObjectType { get; set; }

        /// <summary classname="tables">
        /// Gets or sets the Tables collection
        /// </summary>
        public List<TableModel> tables { get; set; }

        /// <summary classname="ModelNamespace">
        /// Gets or sets the Model Namespace
        /// </summary>
        public string ModelNamespace { get; set; }
        /// <summary classname="MappingNamespace">
        /// Gets or sets the mapping Namespace
        /// </summary>
        public string MappingNamespace { get; set; }

        /// <summary>
        /// Load the Config Settings from the json file
        /// </summary>
        /// <param name="filePath">Path of the json file to read the settings from</param>
        public static ConfigSetup LoadConfig(string filePath)
        {
            var content = File.ReadAllText(filePath); //Read complete file
            // Content that IsBase64String accepts goes through DecompressString before parsing.
            // Anything else is parsed as plain JSON.
            return JsonConvert.DeserializeObject<ConfigSetup>(Utility.IsBase64String(content) ? Utility.DecompressString(content) : content);
        }
        /// <summary>
        /// Responsible for saving the config settings
        /// </summary>
        /// <param name="filePath">Path of the configuration file to write the compressed settings to</param>
        public void Save(string filePath)
        {
            // Always writes the compressed form, never plain JSON, so LoadConfig must keep
            // recognising CompressString output.
            File.WriteAllText(filePath, Utility.CompressString(JsonConvert.SerializeObject(this)));
        }
    }
}
