using DBCodeBuilder.Core.Enum;

namespace DBCodeBuilder.Core.Interfaces
{
    /// <summary>
    /// A database object listed by the object selector and dropped onto the board.
    /// </summary>
    public interface IDbObjectModel
    {
        string Name { get; }

        string Owner { get; }

        DbObjectType ObjectType { get; }
    }
}
