using System.Data;
using System.Data.Common;

namespace FenraLin.Data.Core.Interfaces
{
    /// <summary>Driver di un tipo di database, caricato per nome da DataManagerDriver.GetDriver</summary>
    public interface IDriver
    {
        DbConnection CreateConnection(string connectionString);
        DbCommand CreateCommand(IDbConnection connection);
        DbDataAdapter CreateDataAdapter(IDbCommand command);

        /// <summary>Chiavi della connection string del provider ("" se il provider non le ha)</summary>
        string GetPropertyNameDataSource { get; }
        string GetPropertyNameUser { get; }
        string GetPropertyNamePassword { get; }
        string GetPropertyNameSchema { get; }

        /// <summary>Svuota i pool di connessione del provider</summary>
        void ClearAllPools();
    }
}
