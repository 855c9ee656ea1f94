using System.Collections.Generic;
using System.Linq;

namespace DBCodeBuilder.Core.Classes
{
    public static class Extensions
    {
        /// <summary>
        /// True when the value equals one of the given values.
        /// </summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        /// <summary>
        /// The elements of the sequence other than the given ones.
        /// </summary>
        public static IEnumerable<T> Excluding<T>(this IEnumerable<T> source, params T[] excluded)
        {
            return source.Where(item => !excluded.Contains(item));
        }
    }
}
