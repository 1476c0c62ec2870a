/*
 * Exposes the inherited generic service operations for CSTD_DU_LIEU_BANG_GIA rows keyed by int and
 * adds nothing of its own; the injected repository goes straight to the base class.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDLCSGTD : GenericService<CSTD_DU_LIEU_BANG_GIA, int>, IServiceDLCSGTD
    {
        public ServiceDLCSGTD(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
