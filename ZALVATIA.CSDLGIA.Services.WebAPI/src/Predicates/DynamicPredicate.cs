/*
 * Turns a client-sent tree of filter nodes into LINQ predicates over a DTO type. GetAllPredicates
 * flattens the tree depth-first, and GetLambdaExpressions turns each node into a Dynamic LINQ
 * string such as "it.Price.Value.ToString() = @0". That string is parsed with the node's value as
 * parameter @0. Nodes without a path or value give no condition and are dropped. The remaining
 * conditions come back as a flat array, with no grouping between them.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Reflection;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Predicates
{
    public class DynamicPredicate
    {
        [JsonProperty("condition")]
        public PredicateCondition Condition { set; get; }

        [JsonProperty("path")]
        public string Path { set; get; }

        [JsonProperty("value")]
        public object Value { set; get; }

        private string GetExpression<TDto>()
        {
            if (string.IsNullOrEmpty(this.Path) || this.Value == null)
            {
                return null;
            }

            // Path must exactly name a public property of TDto; otherwise pro is null and the next
            // line throws.
            var pro = typeof(TDto).GetProperty(this.Path);
            var undelyingPropertyType = Nullable.GetUnderlyingType(pro.PropertyType);
            var isNullable = undelyingPropertyType != null;
            if (undelyingPropertyType == null)
            {
                undelyingPropertyType = pro.PropertyType;
            }

            string path = "";
            // Nullable members are unwrapped through .Value, which fails at evaluation on a row
            // holding null.
            if (isNullable)
            {
                path += ".Value";
            }

            // Non-string members are compared as text, so an int member of 5 matches the value
            // "5".
            if (undelyingPropertyType != typeof(string))
            {
                path += ".ToString()";
            }
            switch (this.Condition)
            {
                case PredicateCondition.Contains:
                    return $"it.{this.Path}{path}.Contains(@0)";
                case PredicateCondition.Equals:
                    return $"it.{this.Path}{path} = @0";
                case PredicateCondition.NotEquals:
                    return $"it.{this.Path}{path} != @0";
                case PredicateCondition.StartsWith:
                    return $"it.{this.Path}{path}.StartsWith(@0)";
                case PredicateCondition.EndsWith:
                    return $"it.{this.Path}{path}.EndsWith(@0)";
                // An unknown condition returns an empty string rather than null, so it is not
                // dropped and goes on to the parser.
                default:
                    return string.Empty;
            }
        }

        private Expression<Func<TDto, bool>> ToLambdaExpression<TDto>()
        {
            var expression = this.GetExpression<TDto>();
            if (expression == null)
            {
                return null;
            }
            // The value becomes text through Convert.ToString and is passed as parameter @0, not
            // spliced into the expression string.
            return System.Linq.Dynamic.DynamicExpression.ParseLambda<TDto, bool>(expression, Convert.ToString(this.Value));
        }

        [JsonProperty("children")]
        public List<DynamicPredicate> Children { set; get; }

        /// <summary>
        /// The order is depth-first: this node first, then each child's subtree in turn.
        /// </summary>
        public List<DynamicPredicate> GetAllPredicates()
        {
            var list = new List<DynamicPredicate>();
            list.Add(this);
            if (this.Children != null && this.Children.Any())
            {
                foreach (var item in this.Children)
                {
                    list.AddRange(item.GetAllPredicates());
                }
            }
            return list;
        }

        public Expression<Func<TDto, bool>>[] GetLambdaExpressions<TDto>()
        {
            return this.GetAllPredicates().Select(x => x.ToLambdaExpression<TDto>()).Where(x => x != null).ToArray();
        }
    }
}
