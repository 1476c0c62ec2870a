/*
 * Adds a query extension that applies a whole array of Include navigation paths in one call.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Linq.Expressions;

namespace ZALVATIA.Utils.Repository.EntityFramework.Extensions
{
    /// <summary>
    /// 线性表达式
    /// </summary>
    public static class DynamicExpressions
    {
        /// <summary>
        /// 关联多个导航属性
        /// (通过导航属性数组参数方式来实现的)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="includes"></param>
        /// <returns></returns>
        public static IQueryable<T> IncludeMany<T>(this IQueryable<T> source, Expression<Func<T, object>>[] includes)
        {
            // A null array returns the query unchanged; otherwise each Include wraps the previous
            // result, so all paths are loaded by the one query.
            if (includes != null)
            {
                foreach (Expression<Func<T, object>> include in includes)
                {
                    source = source.Include(include);
                }
            }
            return source;
        }
    }
}
