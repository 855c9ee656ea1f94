namespace DBCodeBuilder.Core.Enum
{
    /// <summary>
    /// Cascade written into the mapping as Cascade.&lt;name&gt;: the names of NHibernate's Cascade
    /// </summary>
    public enum DbCascadeStyle
    {
        None,
        Persist,
        Refresh,
        Merge,
        Remove,
        Detach,
        ReAttach,
        DeleteOrphans,
        All
    }
}
