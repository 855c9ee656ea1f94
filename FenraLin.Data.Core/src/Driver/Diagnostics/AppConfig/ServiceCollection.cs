using System.Configuration;

namespace FenraLin.Data.Core.Driver.Diagnostics.AppConfig
{
    /// <summary> Classe di collegamento  della sezione di configurazione dei servizi.</summary>
    [ConfigurationCollection(typeof(ServiceElement))]
    public class ServiceCollection : ConfigurationElementCollection
    {
        /// <summary> Indexer che permette di reperire l'elemento di configurazione </summary>
        public ServiceElement this[int index]
        {
            get
            {
                return (ServiceElement) BaseGet(index);
            }
            // Replacing by index removes the old entry first, so the slot is taken by the new
            // element.
            set
            {
                if (BaseGet(index) != null)
                    BaseRemoveAt(index);
                // The key comes from GetElementKey, so two services with the same Name clash in
                // the collection.
                BaseAdd(index, value);
            }
        }

        /// <summary>Creazione dell'elemento di configurazione </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new ServiceElement();
        }

        /// <summary>Restituisce la chiave dell'elemento di configurazione </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Service names are the collection keys, and the driver later looks services up by
            // this name.
            return ((ServiceElement) element).Name;
        }
    }
}
