namespace DBCodeBuilder.Core.Enum
{
    /// <summary>
    /// Kind of database object on the board
    /// </summary>
    public enum DbObjectType
    {
        Table,
        View
    }
}
