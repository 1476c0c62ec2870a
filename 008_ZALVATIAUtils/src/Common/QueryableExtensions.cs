using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ZALVATIA.Utils.Common
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Applies every predicate as its own Where, so all must hold.
        /// </summary>
        public static IQueryable<T> WhereMany<T>(this IQueryable<T> query, IEnumerable<Expression<Func<T, bool>>> predicates)
        {
            if (predicates != null)
            {
                foreach (var predicate in predicates)
                {
                    query = query.Where(predicate);
                }
            }
            return query;
        }
    }
}
