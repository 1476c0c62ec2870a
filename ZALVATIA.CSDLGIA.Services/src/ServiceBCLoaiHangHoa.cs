/*
 * Exposes the inherited generic service operations for BC_LOAI_HANG_HOA rows keyed by int and adds
 * nothing of its own; the injected repository goes straight to the base class.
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
    public class ServiceBCLoaiHangHoa : GenericService<BC_LOAI_HANG_HOA, int>, IServiceBCLoaiHangHoa
    {
        public ServiceBCLoaiHangHoa(IRepository<int> repository)
            : base(repository)
        {

        }
    }
}
