// Stand-in for System.Linq.Dynamic (not served): the string query operators and ParseLambda the code calls, under the
// old namespace, handed on to the served System.Linq.Dynamic.Core 1.7.4.
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace System.Linq.Dynamic
{
    public static class DynamicQueryable
    {
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string ordering, params object[] values)
            => DynamicQueryableExtensions.OrderBy(source, ordering, values);
    }

    public static class DynamicExpression
    {
        public static Expression<Func<T, TResult>> ParseLambda<T, TResult>(string expression, params object[] values)
            => DynamicExpressionParser.ParseLambda<T, TResult>(ParsingConfig.Default, false, expression, values);
    }
}
