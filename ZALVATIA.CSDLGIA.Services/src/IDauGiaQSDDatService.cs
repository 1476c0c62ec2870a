/*
 * Extends the generic D_DULIEU_BANGGIA_DGQSDD service with create and update methods taking a
 * BangGiaQuyetDinhFormDTO and the user id; update also takes the record id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IDauGiaQSDDatService : IGenericService<D_DULIEU_BANGGIA_DGQSDD, int>
    {
        void CreateDauGiaQSDDat(BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO> model, int userId);
        void UpdateDauGiaQSDDat(int id, BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO> model, int userId);
    }
}
