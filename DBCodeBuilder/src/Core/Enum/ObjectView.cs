namespace DBCodeBuilder.Core.Enum
{
    /// <summary>
    /// Objects listed by the object selector
    /// </summary>
    public enum ObjectView
    {
        Tables,
        Views,
        All
    }
}
