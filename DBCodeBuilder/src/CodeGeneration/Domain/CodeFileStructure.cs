namespace DBCodeBuilder.CodeGeneration.Domain
{
    /// <summary>
    /// Kind of file that generated code is wrapped into.
    /// </summary>
    public enum CodeFileStructure
    {
        Domain,
        Mapping
    }
}
