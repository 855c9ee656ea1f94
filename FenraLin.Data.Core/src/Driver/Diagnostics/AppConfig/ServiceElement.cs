using System.Configuration;

namespace FenraLin.Data.Core.Driver.Diagnostics.AppConfig
{
    /// <summary> Elemento di configurazione di un servizio con i suoi link </summary>
    public class ServiceElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string) this["name"]; }
        }

        [ConfigurationProperty("orm", DefaultValue = "")]
        public string Orm
        {
            get { return (string) this["orm"]; }
        }

        [ConfigurationProperty("contextName", DefaultValue = "")]
        public string ContextName
        {
            get { return (string) this["contextName"]; }
            set { this["contextName"] = value; }
        }

        [ConfigurationProperty("ListLink")]
        public LinkCollection ListLink
        {
            get { return (LinkCollection) this["ListLink"]; }
        }

        /// <summary>SetupAppConfig scrive il ContextName di default dopo il caricamento</summary>
        public override bool IsReadOnly()
        {
            return false;
        }
    }
}
