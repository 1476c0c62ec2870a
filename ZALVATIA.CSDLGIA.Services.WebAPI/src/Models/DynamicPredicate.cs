/*
 * Holds a filter tree received as JSON and turns each node into a typed LINQ lambda through
 * System.Linq.Dynamic. GetAllPredicates flattens the tree, and GetExpression writes a text
 * condition for one node. ToLambdaExpression then parses that text, with the node's Value as the
 * sole parameter @0. A node without Path or Value yields no lambda, so such a node serves only to
 * group its children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Newtonsoft.Json;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class DynamicPredicate
    {
        [JsonProperty("children")]
        public List<DynamicPredicate> Children { get; set; }

        [JsonProperty("condition")]
        public PredicateCondition Condition { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("value")]
        public object Value { get; set; }

        private string GetExpression<TDto>()
        {
            if (string.IsNullOrEmpty(Path) || Value == null)
            {
                return null;
            }

            PropertyInfo typeInfo = typeof(TDto).GetProperty(Path);

            Type type = Nullable.GetUnderlyingType(typeInfo.PropertyType);
            bool isNullableType = type != null;

            if (type == null)
                type = typeInfo.PropertyType;

            string nullableSufix = "";
            if (isNullableType)
            {
                nullableSufix += ".Value";
            }
            if (type != typeof(string))
            {
                nullableSufix += ".ToString()";
            }

            switch (Condition)
            {
                case PredicateCondition.Contains:
                    return string.Format("it.{0}{1}.Contains(@0)", this.Path, nullableSufix);

                case PredicateCondition.Equals:
                    return string.Format("it.{0}{1} = @0", this.Path, nullableSufix);

                case PredicateCondition.NotEquals:
                    return string.Format("it.{0}{1} != @0", this.Path, nullableSufix);

                case PredicateCondition.StartsWith:
                    return string.Format("it.{0}{1}.StartsWith(@0)", this.Path, nullableSufix);

                case PredicateCondition.EndsWith:
                    return string.Format("it.{0}{1}.EndsWith(@0)", this.Path, nullableSufix);

                default:
                    return string.Empty;
            }
        }

        private Expression<Func<TDto, bool>> ToLambdaExpression<TDto>()
        {
            var expression = GetExpression<TDto>();
            if (expression == null)
            {
                return null;
            }
            // Value goes through Convert.ToString, so a JSON number 5 is compared as the text "5"
            // against the property's own ToString.
            return System.Linq.Dynamic.DynamicExpression.ParseLambda<TDto, bool>(expression, Convert.ToString(this.Value));
        }

        public Expression<Func<TDto, bool>>[] GetLambdaExpressions<TDto>()
        {
            // Nodes whose expression is null are removed. The rest come back as a flat array, with
            // no record of how they were nested.
            var predicates = this.GetAllPredicates().Select(x => x.ToLambdaExpression<TDto>()).Where(x => x != null).ToArray();
            return predicates;
        }

        /// <summary>
        /// Walks the tree in pre-order: this node first, then each child's subtree in list order.
        /// Example: a root with children A and B, where A has child C, gives root, A, C, B.
        /// </summary>
        public List<DynamicPredicate> GetAllPredicates()
        {
            List<DynamicPredicate> predicates = new List<DynamicPredicate>();
            predicates.Add(this);
            if (this.Children != null && this.Children.Any())
            {
                foreach (var childPredicate in this.Children)
                {
                    predicates.AddRange(childPredicate.GetAllPredicates());
                }
            }
            return predicates;
        }
    }
}
