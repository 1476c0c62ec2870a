/*
 * Wraps the filter part of a request: a dynamic predicate turned into lambda expressions and, in
 * the generic subclass, an advance-search object whose typed conditions are combined with them.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Predicates
{
    public class Predicate
    {
        [JsonProperty("dynamicPredicate")]
        public DynamicPredicate DynamicPredicate { set; get; }
        public Expression<Func<TDto, bool>>[] GetLambdaExpressions<TDto>()
        {
            if (this.DynamicPredicate == null)
            {
                // An empty array instead of null lets callers pass the result straight to
                // AddRange.
                return new Expression<Func<TDto, bool>>[0];
            }
            return this.DynamicPredicate.GetLambdaExpressions<TDto>();
        }
    }

    public class Predicate<TAdvanceSearch, TDto> : Predicate where TAdvanceSearch : IAdvanceSearch<TDto>
    {
        [JsonProperty("advanceSearchInfo")]
        public TAdvanceSearch AdvanceSearchInfo { set; get; }
        public Expression<Func<TDto, bool>>[] GetLambdaExpressions()
        {
            var predicates = this.GetLambdaExpressions<TDto>();
            if (this.AdvanceSearchInfo != null)
            {
                // Union puts the advance-search conditions first and drops repeats by reference
                // equality of the expression objects.
                predicates = this.AdvanceSearchInfo.GetPredicates().Union(predicates.ToList()).ToArray();
            }
            return predicates;
        }
    }
}
