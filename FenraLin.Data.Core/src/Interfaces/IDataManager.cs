using System;
using System.Collections.Generic;
using System.Data.Common;

using FenraLin.Data.Core.Enum;

namespace FenraLin.Data.Core.Interfaces
{
    /// <summary>Gestore delle connessioni attivo, come viene restituito ai chiamanti</summary>
    public interface IDataManager : IDisposable
    {
        /// <summary>Nome del link in uso per tutti i servizi</summary>
        string CurrentDb { get; }

        /// <summary>Istanza corrente del manager</summary>
        IDataManager CurrentIstance { get; }

        /// <summary>Evento scatenato dopo il dispose delle risorse occupate</summary>
        event EventHandler<string> Disposed;

        IDriver GetDriver(string serviceName);
        DbConnection CreateConnection(string serviceName);
        DbCommand CreateCommand(string serviceName);
        DbDataAdapter CreateDataAdapter(string serviceName);
        DatabaseType GetDbType(string serviceName);
        string GetOrm(string serviceName);
        string GetContextName(string serviceName);
        string ConnectionString(string serviceName);
        List<string> GetAllServiceName();
        object GetLockService(string serviceName);
        string GetDbDataSource(string serviceName);
        string GetDbBUser(string serviceName);
        string GetDbPassword(string serviceName);
        string GetSchema(string serviceName);
        DbConnectionStringBuilder GetConnectionStringBuilder(string serviceName);
        string GetCustomParam(string serviceName);
    }
}
