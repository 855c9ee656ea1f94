namespace FenraLin.Data.Core.Enum
{
    /// <summary>Tipi di database gestiti, uno per assembly di driver</summary>
    public enum DatabaseType
    {
        Oracle,
        MySql,
        SqlServer,
        SQLite
    }
}
