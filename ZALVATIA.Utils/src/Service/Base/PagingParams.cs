using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.Utils.Service.Base
{
    /// <summary>
    /// Paging request over TEntity rows projected to TDto: the predicates and the sort expression
    /// (System.Linq.Dynamic text, e.g. "Id asc") apply to TDto. Page is zero-based.
    /// </summary>
    public class PagingParams<TEntity, TDto> where TEntity : class
    {
        public int Page { get; set; }

        public int PageSize { get; set; }

        public string SortExpression { get; set; }

        public List<Expression<Func<TDto, bool>>> Predicates { get; set; }

        public int StartingIndex { get { return PageSize * Page; } }
    }
}
