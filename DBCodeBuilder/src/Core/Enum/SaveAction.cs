namespace DBCodeBuilder.Core.Enum
{
    /// <summary>
    /// What saving does with existing files
    /// </summary>
    public enum SaveAction
    {
        Overwrite
    }
}
