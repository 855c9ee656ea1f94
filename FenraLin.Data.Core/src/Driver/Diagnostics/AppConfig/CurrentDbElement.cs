using System.Configuration;

namespace FenraLin.Data.Core.Driver.Diagnostics.AppConfig
{
    /// <summary> Elemento di configurazione del link in uso: &lt;CurrentDb value="..." /&gt;</summary>
    public class CurrentDbElement : ConfigurationElement
    {
        [ConfigurationProperty("value", IsRequired = true)]
        public string Value
        {
            get { return (string) this["value"]; }
        }
    }
}
