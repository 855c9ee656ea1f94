using DBCodeBuilder.CodeGeneration;
using DBCodeBuilder.CodeGeneration.Domain;
using DBCodeBuilder.Core.Models;

namespace DBCodeBuilder.Core.Interfaces
{
    /// <summary>
    /// Generates the domain class and the mapping of one table at a time, for one ORM.
    /// </summary>
    public interface IMappingGenerator
    {
        string Code { get; }

        string CodeMapping { get; }

        string GeneratedClassName { get; }

        string LogMessage { get; }

        void Generate(TableModel md, MapGenSettings settings);

        string GetFileStructure(TableModel tab, string nameSp, CodeFileStructure toGen, string referencedNamespace);
    }
}
