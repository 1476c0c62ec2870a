/*
 * Carries paging, sorting and filter input from the API and converts it into the service layer's
 * PagingParams<TEntity, TDto>. The plain class uses only the JSON filter tree. The generic class
 * also carries a typed advance-search form, whose predicates go ahead of the tree's. Both give the
 * result the same page values, the sort "Id asc" when none is sent, and the caller's extra
 * predicates after the parsed ones.
 */
using ZALVATIA.Utils.Service.Base;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class PagingParams
    {
        [JsonProperty("sortExpression")]
        public string SortExpression { get; set; }

        [JsonProperty("page")]
        public int Page { get; set; }

        [JsonProperty("pageSize")]
        public int PageSize { get; set; }

        [JsonProperty("predicate")]
        public Predicate Predicate { get; set; }

        /// <summary>
        /// Page counts from zero: Page 2 with PageSize 20 starts at row 40.
        /// </summary>
        public int StartingIndex { get { return this.PageSize * this.Page; } }

        /// <summary>
        /// The result gets a new Predicates list, so adding to it leaves this object unchanged.
        /// TEntity only shapes the result type here.
        /// </summary>
        public ZALVATIA.Utils.Service.Base.PagingParams<TEntity, TDto> ToDtoPagingParams<TEntity, TDto>(params Expression<Func<TDto, bool>>[] additionalPredicates) where TEntity : class
        {
            var dtoPagingParams = new ZALVATIA.Utils.Service.Base.PagingParams<TEntity, TDto>()
            {
                Page = this.Page,
                PageSize = this.PageSize,
                Predicates = new List<Expression<Func<TDto, bool>>>(),
                SortExpression = this.SortExpression
            };
            if (string.IsNullOrEmpty(dtoPagingParams.SortExpression))
            {
                dtoPagingParams.SortExpression = "Id asc";
            }
            if (this.Predicate != null)
            {
                // The tree is parsed at this point, so a Path that is not a property of TDto
                // surfaces during this call.
                dtoPagingParams.Predicates.AddRange(this.Predicate.GetLambdaExpressions<TDto>());
            }
            if (additionalPredicates != null && additionalPredicates.Any())
            {
                dtoPagingParams.Predicates.AddRange(additionalPredicates);
            }
            return dtoPagingParams;
        }
    }

    public class PagingParams<TAdvanceSearch, TEntity, TDto> : PagingParams
        where TAdvanceSearch : IAdvanceSearch<TDto>
        where TEntity : class
    {
        /// <summary>
        /// The new modifier hides the base Predicate under the same JSON name. Inside this class,
        /// Predicate is this typed one, while the inherited generic ToDtoPagingParams&lt;TEntity,
        /// TDto&gt; reads the base property.
        /// </summary>
        [JsonProperty("predicate")]
        public new Predicate<TAdvanceSearch, TDto> Predicate { get; set; }

        public ZALVATIA.Utils.Service.Base.PagingParams<TEntity, TDto> ToDtoPagingParams(params Expression<Func<TDto, bool>>[] additionalPredicates)
        {
            var dtoPagingParams = new ZALVATIA.Utils.Service.Base.PagingParams<TEntity, TDto>()
            {
                Page = this.Page,
                PageSize = this.PageSize,
                Predicates = new List<Expression<Func<TDto, bool>>>(),
                SortExpression = this.SortExpression
            };
            if (string.IsNullOrEmpty(dtoPagingParams.SortExpression))
            {
                dtoPagingParams.SortExpression = "Id asc";
            }
            if (this.Predicate != null)
            {
                // Calls the typed GetLambdaExpressions, which adds the advance-search predicates
                // in front of the tree's.
                dtoPagingParams.Predicates.AddRange(this.Predicate.GetLambdaExpressions());
            }
            if (additionalPredicates != null && additionalPredicates.Any())
            {
                dtoPagingParams.Predicates.AddRange(additionalPredicates);
            }
            return dtoPagingParams;
        }

        /// <summary>
        /// The same as ToDtoPagingParams, for callers that name the DTO type.
        /// </summary>
        public ZALVATIA.Utils.Service.Base.PagingParams<TEntity, TDto> ToDtoPagingParams<TNamedDto>(params Expression<Func<TDto, bool>>[] additionalPredicates) where TNamedDto : TDto
        {
            // TNamedDto must derive from TDto; beyond that constraint it plays no part in the
            // result.
            return ToDtoPagingParams(additionalPredicates);
        }

        /// <summary>
        /// Copies the paging fields and assigns the same Predicate object, so the filter is shared
        /// between both instances; only the entity type changes.
        /// </summary>
        public PagingParams<TAdvanceSearch, TNewEntity, TDto> ChangeType<TNewEntity>() where TNewEntity : class
        {
            return new PagingParams<TAdvanceSearch, TNewEntity, TDto>()
            {
                Predicate = this.Predicate,
                Page = this.Page,
                PageSize = this.PageSize,
                SortExpression = this.SortExpression
            };
        }
    }

    public class Predicate
    {
        [JsonProperty("dynamicPredicate")]
        public DynamicPredicate DynamicPredicate { get; set; }

        /// <summary>
        /// With no tree this gives an empty array rather than null, so callers can pass the result
        /// straight to AddRange.
        /// </summary>
        public Expression<Func<TDto, bool>>[] GetLambdaExpressions<TDto>()
        {
            if (this.DynamicPredicate == null)
            {
                return new Expression<Func<TDto, bool>>[0];
            }
            return this.DynamicPredicate.GetLambdaExpressions<TDto>();
        }
    }

    public class Predicate<TAdvanceSearch, TDto> : Predicate
        where TAdvanceSearch : IAdvanceSearch<TDto>
    {
        [JsonProperty("advanceSearchInfo")]
        public TAdvanceSearch AdvanceSearchInfo { get; set; }

        /// <summary>
        /// Union keeps the advance-search predicates first, then the tree's, and drops any entries
        /// that compare equal.
        /// </summary>
        public Expression<Func<TDto, bool>>[] GetLambdaExpressions()
        {
            var predicates = this.GetLambdaExpressions<TDto>();
            if (this.AdvanceSearchInfo != null)
            {
                predicates = this.AdvanceSearchInfo.GetPredicates().Union(predicates.ToList()).ToArray();
            }
            return predicates;
        }
    }
}
