namespace DBCodeBuilder.Core.Enum
{
    /// <summary>
    /// Relationship mapped for a foreign key
    /// </summary>
    public enum DbRelationshipType
    {
        ManyToOne,
        OneToOne
    }
}
