/*
 * Declares a contract for search models that produce filter expressions over a DTO type.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public interface IAdvanceSearch<TDto>
    {
        List<Expression<Func<TDto, bool>>> GetPredicates();
    }
}
