using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {

        public IQueryable<DuLieuBangGiaDTO> traCuuBangGiaDuLieuDatUBNN(PagingParams<D_DULIEU_BANGGIA_CAUHINH, DuLieuBangGiaDTO> pagingParams, string loaiDichVu)
        {
            IQueryable<DuLieuBangGiaDTO> query = GetAllBangGiaQD(loaiDichVu);

            if (pagingParams.Predicates != null && pagingParams.Predicates.Any())
            {
                query = query.WhereMany(pagingParams.Predicates);
            }

            if (pagingParams.SortExpression != null)
            {
                // The sort is always by KIEU_GIA_TRI then VI_TRI, whatever SortExpression holds.
                // Skip stays inside this block because Entity Framework rejects Skip on an
                // unordered query.
                query = query.OrderBy(x => x.KIEU_GIA_TRI).ThenBy(x => x.VI_TRI);
                if (pagingParams.StartingIndex > 0)
                {
                    query = query.Skip(pagingParams.StartingIndex);
                }
            }

            // A PageSize of zero or less leaves the result unlimited.
            if (pagingParams.PageSize > 0)
            {
                query = query.Take(pagingParams.PageSize);
            }

            // The query is deferred and reaches the database only when enumerated.
            return query;
        }
    }


}
