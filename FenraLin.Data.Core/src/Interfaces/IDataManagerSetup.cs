using FenraLin.Data.Core.Enum;

namespace FenraLin.Data.Core.Interfaces
{
    /// <summary>Configurazione da codice: connettori, servizi e link, poi attivazione del manager</summary>
    public interface IDataManagerSetup
    {
        void AddConnector(DatabaseType dbType, string idConnector, string connectionString, string customParam);
        void AddService(string serviceName, string ormTagName, string contextName);
        void AddLink(string serviceName, string idConnector, string DbName);
        IDataManager GetDataManager();
    }
}
