/*
 * Lists the match kinds a dynamic filter node can use. The converter makes JSON carry them by
 * name, such as "StartsWith", rather than by number.
 */
using System.Linq.Dynamic;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PredicateCondition
    {
        Contains,
        Equals,
        NotEquals,
        StartsWith,
        EndsWith
    }
}
