namespace DBCodeBuilder.Core.Enum
{
    /// <summary>
    /// Side of the relationship line that the one side of the relationship lies on
    /// </summary>
    public enum LabelDirection
    {
        Left,
        Right
    }
}
