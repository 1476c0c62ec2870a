// Stand-in for Microsoft.Ajax.Utilities (WebGrease / AjaxMin, not served): the DistinctBy extension the code calls.
using System.Collections.Generic;

namespace Microsoft.Ajax.Utilities
{
    public static class CollectionExtensions
    {
        /// <summary>The first element of each key, in source order.</summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, System.Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
                if (seen.Add(keySelector(item))) yield return item;
        }
    }
}
