namespace DBCodeBuilder.Core.Enum
{
    /// <summary>
    /// Whether generated code goes into one file or a file per class
    /// </summary>
    public enum SaveMode
    {
        SingleFile,
        DistinctFile
    }
}
