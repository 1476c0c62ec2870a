/*
 * Exposes the inherited generic service operations for BC_BANG_GIA_HANG_HOA rows keyed by int and
 * adds nothing of its own; the injected repository goes straight to the base class.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using AutoMapper;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceBCBangGiaHangHoa : GenericService<BC_BANG_GIA_HANG_HOA, int>, IServiceBCBangGiaHangHoa
    {
        public ServiceBCBangGiaHangHoa(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
