using System.Configuration;

namespace FenraLin.Data.Core.Driver.Diagnostics.AppConfig
{
    /// <summary> Elemento di configurazione di un link: nome del link e connection string usata </summary>
    public class LinkElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string) this["name"]; }
        }

        [ConfigurationProperty("connectionName", IsRequired = true)]
        public string ConnectionName
        {
            get { return (string) this["connectionName"]; }
        }
    }
}
