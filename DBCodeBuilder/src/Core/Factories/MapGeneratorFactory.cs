/*
 * Maps an Orm value to a code generator. Each call builds a new instance, so callers never share
 * generator state. A value with no case here fails at once rather than returning null.
 */
using System;
using DBCodeBuilder.CodeGeneration.NHibernateCodeGeneration;
using DBCodeBuilder.Core.Enum;
using DBCodeBuilder.Core.Interfaces;

namespace DBCodeBuilder.Core.Factories
{
    public static class MapGeneratorFactory
    {
        /// <summary>
        /// The generator of the given ORM.
        /// </summary>
        public static IMappingGenerator GetMapGenerator(Orm orm)
        {
            switch (orm)
            {
                case Orm.NHibernate: return new NHibernateMappingGen();
                // Reached by undefined values such as (Orm)5; the message then ends with the
                // number "5", because enum ToString falls back to the numeric text.
                default: throw new Exception("No mapping generator for " + orm);
            }
        }
    }
}
