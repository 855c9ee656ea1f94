using FenraLin.Data.Core.Interfaces;

namespace FenraLin.Data.Core.Driver 
{ 
    /// <summary>Classe che gestisce l'accesso per le connessioni ad un db</summary> 
    public class DataManager { /// <summary>Istanza corrente del provider</summary> 
        /// <summary>
        /// Each read goes through the lazy DataManagerDriver property, so the first access may run
        /// the automatic setup and throw.
        /// </summary>
        public static IDataManager CurrentInstance
        { 
            get
            { 
                return DataManagerDriver.DataManager;
            } 
        } 
    } 
}
