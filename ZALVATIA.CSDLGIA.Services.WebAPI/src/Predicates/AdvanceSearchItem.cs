/*
 * Declares the same predicate-list contract in the Predicates namespace, plus an enum of named
 * string-matching conditions.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Predicates
{
    public interface IAdvanceSearch<TDto>
    {
        List<Expression<Func<TDto, bool>>> GetPredicates();
    }

    public enum PredicateCondition
    {
        Contains,
        Equals,
        NotEquals,
        StartsWith,
        EndsWith
    }
}
