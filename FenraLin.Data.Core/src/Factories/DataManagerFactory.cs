using FenraLin.Data.Core.Driver;
using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data.Core.Factories
{
    /// <summary>
    /// Metodi di configurazione delle connessioni
    /// </summary>
    public class DataManagerFactory
    {
        /// <summary>
        /// Carica il file di configurazione se questo c'è altrimenti viene letto il file app.config
        /// </summary>
        /// <returns>Restituisce l'elenco delle configurazioni caricate.</returns>
        public static IDataManager LoadConfigFromAppConfg()
        {
            // Building the object activates it at once, and it throws if another manager is
            // already active.
            return new SetupAppConfig();
        }

        /// <search>
        /// <summary> 
        /// Consente di impostare le spesifiche del database da utilizzare da linea di codice.
        /// </summary>
        /// <returns>Restituisce l'istanza di IDataManagerSetup.
        /// </returns>
        /// </search>
        /// <param name="currentDb"> E' il nome del database corrente da utilizzare nelle connessioni </param>
        public static IDataManagerSetup LoadConfigCustomClass(string currentDb)
        {
			// Nothing is active yet; the instance becomes the current manager only after
			// GetDataManager is called.
            return new SetupClass(currentDb);
        }

    }
}
