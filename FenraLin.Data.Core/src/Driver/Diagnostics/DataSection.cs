using System.Configuration;

using FenraLin.Data.Core.Driver.Diagnostics.AppConfig;

namespace FenraLin.Data.Core.Driver.Diagnostics 
{ 
    /// <summary> Classe rappresentativa della sezione di configurazione recuperata dal file di configurazione. </summary> 
    public class DataSection : ConfigurationSection 
    { 
        //Viene letta la sezione che rappresenta o il database attivo. 
        /// <summary> Db Corrente </summary> 
        [ConfigurationProperty("CurrentDb", IsRequired = true)] 
        public CurrentDbElement CurrentDb
        { 
            // The "as" cast yields null rather than throwing if the element has another type.
            get 
            { 
                // The required flag makes the configuration system reject a section whose
                // CurrentDb element is missing.
                return (this["CurrentDb"] as CurrentDbElement); 
            } 
        } 

        /// <summary> Definisce i tipi di Orm Supportati </summary> 
        [ConfigurationProperty("ListService")] 
        public ServiceCollection ListService
        { 
            // The cast throws if the stored property is not a ServiceCollection.
            get
            { 
                return ((ServiceCollection)(base["ListService"])); 
            } 
        } 
    } 
}
