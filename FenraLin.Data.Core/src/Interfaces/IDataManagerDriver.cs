namespace FenraLin.Data.Core.Interfaces
{
    /// <summary>Manager statico di processo, passato anche ai driver quando vengono creati</summary>
    public interface IDataManagerDriver : IDataManager
    {
    }
}
