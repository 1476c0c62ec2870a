/*
 * Composes LINQ filters: WhereMany chains predicates onto a query, and And merges two lambdas into
 * one by rebinding the right lambda's parameter to the left one through ParameterReplacer, giving
 * a single-parameter lambda.
 */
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
            // A null or empty predicate list returns the query unchanged.
            if (predicates != null)
            {
                foreach (var predicate in predicates)
                {
                    query = query.Where(predicate);
                }
            }
            return query;
        }

        /// <summary>
        /// left AndAlso right over one parameter, so LINQ to Entities can translate it.
        /// </summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            // The right body still refers to its own parameter; rebinding it makes both halves
            // read one argument, so x => x.A and y => y.B become x => x.A && x.B.
            var body = new ParameterReplacer(right.Parameters[0], left.Parameters[0]).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, body), left.Parameters);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Only that exact parameter instance is swapped; any other parameter, such as one
                // of a nested lambda, is visited as usual.
                return node == _from ? _to : base.VisitParameter(node);
            }
        }
    }
}
