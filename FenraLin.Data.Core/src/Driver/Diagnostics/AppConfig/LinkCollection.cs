using System.Configuration;

namespace FenraLin.Data.Core.Driver.Diagnostics.AppConfig
{
    /// <summary> Classe di collegamento  della sezione di configurazione dei link.</summary>
    [ConfigurationCollection(typeof(LinkElement))]
    public class LinkCollection : ConfigurationElementCollection
    {
        /// <summary> Indexer che permette di reperire l'elemento di configurazione </summary>
        public LinkElement this[int index]
        {
            get
            {
                return (LinkElement) BaseGet(index);
            }
            // Same replace-by-index rule as the service collection: remove the existing element,
            // then insert at that index.
            set
            {
                if (BaseGet(index) != null)
                    BaseRemoveAt(index);
                BaseAdd(index, value);
            }
        }

        /// <summary>Creazione dell'elemento di configurazione </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new LinkElement();
        }

        /// <summary>Restituisce la chiave dell'elemento di configurazione </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Link names are the keys, so two links with the same name in one service clash.
            return ((LinkElement) element).Name;
        }
    }
}
