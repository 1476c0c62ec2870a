/*
 * Binds GenericService to HOSO_VANBAN_LIENQUAN entities with int keys and implements
 * IServiceHoSoVanBanLQ with no members of its own, so all behaviour comes from the base class and
 * the repository passed to it.
 */
using System.Data.Entity.SqlServer;
using System.Linq.Expressions;
using System.Transactions;
using System.Data.Entity.Core.Objects;
using AutoMapper;
using System.Data.Entity.Migrations;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Helper;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceHoSoVanBanLQ : GenericService<HOSO_VANBAN_LIENQUAN, int>, IServiceHoSoVanBanLQ
    {

        public ServiceHoSoVanBanLQ(IRepository<int> repository)
            : base(repository)
        { }
    }
}
