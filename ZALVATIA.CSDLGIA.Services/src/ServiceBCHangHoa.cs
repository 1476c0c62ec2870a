using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using AutoMapper;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Goods reports, with the generic record handling only.
    /// </summary>
    public class ServiceBCHangHoa : GenericService<BC_HANG_HOA, int>, IServiceBCHangHoa
    {
        public ServiceBCHangHoa(IRepository<int> repository)
            : base(repository)
        {

        }

        /// <summary>
        /// Goods lines of the group (all groups when null) taken from the reports whose ids are
        /// listed, comma separated, in quyetDinhs.
        /// </summary>
        public List<BCHangHoaDTO> GetListHangHoaByNhom(int? nhomHangHoaId, string quyetDinhs)
        {
            var ids = (quyetDinhs ?? "").Split(',').Where(x => x.Trim() != "").Select(x => int.Parse(x.Trim())).ToList();
            return Filter<BC_BANG_GIA_HANG_HOA, BCHangHoaDTO>(x => (nhomHangHoaId == null || x.BC_LOAI_HANG_HOA_ID == nhomHangHoaId)
                && x.BC_TINHHINH_GCTT_ID != null && ids.Contains(x.BC_TINHHINH_GCTT_ID.Value)).ToList();
        }
    }
}
