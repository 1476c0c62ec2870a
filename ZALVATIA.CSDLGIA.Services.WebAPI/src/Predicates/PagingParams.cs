/*
 * Holds paging, sorting and filter values bound from JSON and converts them into the typed
 * PagingParams<TEntity, TDto>. The three-argument subclass hides Predicate with a version that
 * also carries an advance-search object, and its ToDtoPagingParams merges both kinds of condition.
 * ChangeType switches the entity type while keeping the same filters and paging.
 */
using ZALVATIA.Utils.Service.Base;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Predicates
{
    public class PagingParams
    {
        [JsonProperty("sortExpression")]
        public string SortExpression { set; get; }

        [JsonProperty("page")]
        public int Page { set; get; }

        [JsonProperty("pageSize")]
        public int PageSize { set; get; }

        [JsonProperty("predicate")]
        public Predicate Predicate { set; get; }

        /// <summary>
        /// Page is treated as zero-based: Page 2 with PageSize 20 gives 40.
        /// </summary>
        public int StartingIndex => PageSize * Page;

        public PagingParams<TEntity, TDto> ToDtoPagingParams<TEntity, TDto>(params Expression<Func<TDto, bool>>[] additionalPredicates) where TEntity : class
        {
            var pagingParams = new PagingParams<TEntity, TDto>
            {
                Page = this.Page,
                PageSize = this.PageSize,
                Predicates = new List<Expression<Func<TDto, bool>>>(),
                SortExpression = this.SortExpression
            };

            if (string.IsNullOrEmpty(pagingParams.SortExpression))
            {
                // A null or empty sort falls back to ascending Id.
                pagingParams.SortExpression = "Id asc";
            }

            if (this.Predicate != null)
            {
                pagingParams.Predicates.AddRange(this.Predicate.GetLambdaExpressions<TDto>());
            }
            // Caller predicates are appended after those from the request; params passes an empty
            // array when none are given, so the null check covers only an explicit null.
            if (additionalPredicates != null && additionalPredicates.Any())
            {
                pagingParams.Predicates.AddRange(additionalPredicates);
            }

            return pagingParams;
        }
    }

    public class PagingParams<TAdvanceSearch, TEntity, TDto> : PagingParams where TEntity : class where TAdvanceSearch : IAdvanceSearch<TDto>
    {
        /// <summary>
        /// new hides the base property, so code reading Predicate through a PagingParams reference
        /// gets the base property, not this one.
        /// </summary>
        [JsonProperty("predicate")]
        public new Predicate<TAdvanceSearch, TDto> Predicate { set; get; }

        public new PagingParams<TEntity, TDto> ToDtoPagingParams(params Expression<Func<TDto, bool>>[] additionalPredicates)
        {
            var pagingParams = new PagingParams<TEntity, TDto>
            {
                Page = this.Page,
                PageSize = this.PageSize,
                Predicates = new List<Expression<Func<TDto, bool>>>(),
                SortExpression = this.SortExpression
            };

            if (string.IsNullOrEmpty(pagingParams.SortExpression))
            {
                pagingParams.SortExpression = "Id asc";
            }

            if (this.Predicate != null)
            {
                // This Predicate's GetLambdaExpressions includes the advance-search conditions
                // along with the dynamic ones.
                pagingParams.Predicates.AddRange(this.Predicate.GetLambdaExpressions());
            }
            if (additionalPredicates != null && additionalPredicates.Any())
            {
                pagingParams.Predicates.AddRange(additionalPredicates);
            }

            return pagingParams;
        }

        /// <summary>
        /// The new object shares this Predicate instance rather than a copy, so later changes to it
        /// show in both.
        /// </summary>
        public PagingParams<TAdvanceSearch, TNewEntity, TDto> ChangeType<TNewEntity>() where TNewEntity : class
        {
            return new PagingParams<TAdvanceSearch, TNewEntity, TDto>
            {
                Predicate = this.Predicate,
                Page = this.Page,
                PageSize = this.PageSize,
                SortExpression = this.SortExpression
            };
        }
    }
}
