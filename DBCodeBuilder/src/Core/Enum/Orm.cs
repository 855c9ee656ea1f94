namespace DBCodeBuilder.Core.Enum
{
    /// <summary>
    /// ORM whose code is generated
    /// </summary>
    public enum Orm
    {
        NHibernate
    }
}
