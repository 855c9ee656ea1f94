namespace DBCodeBuilder.CodeGeneration
{
    /// <summary>
    /// Options of the code generation, saved with the user settings.
    /// </summary>
    public class MapGenSettings
    {
        /// <summary>
        /// Equals and GetHashCode are generated for every class, not only for composite keys.
        /// </summary>
        public bool GenereteDomainEqualityComparer { get; set; }

        /// <summary>
        /// Domain classes are generated as partial classes.
        /// </summary>
        public bool GeneretePartialDomain { get; set; }
    }
}
