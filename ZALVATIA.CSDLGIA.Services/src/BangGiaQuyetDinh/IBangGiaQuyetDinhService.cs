/*
 * Declares the service contract for D_BANGGIA_QUYETDINH entities keyed by Int32 on top of
 * IGenericService. It adds a GetAll that projects to BangGiaQuyetDinhDTO. It has approval and
 * rejection calls for a single id or a list of ids, and the Duyet and TuChoi forms also take a
 * donviID. Two update calls return the BangGiaQuyetDinhDTO.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh
{
    public interface IBangGiaQuyetDinhService : IGenericService<D_BANGGIA_QUYETDINH, Int32>
    {
        Task<bool> checkQuyetDinhDuocThayThe(int id, string loaiDichVu);
        void DeleteByQuyetDinhId(int id, int userId);

        
        IQueryable<BangGiaQuyetDinhDTO> GetAll();
        Task ApproveBangGiaQuyetDinh(List<int> IDs);
        Task ApproveBangGiaQuyetDinh(int ID);
        Task DuyetAll(List<Int32> IDs,Int32 donviID);
        Task TuChoiAll(List<Int32> IDs,Int32 donviID);

        Task Duyet(int ID, Int32 donviID);
        Task TuChoi(int ID, Int32 donviID);
        Task<BangGiaQuyetDinhDTO> UpdateBangGiaCongKhai(BangGiaQuyetDinhDTO bangGia);
        Task<BangGiaQuyetDinhDTO> UpdateCongKhaiDuieu(BangGiaQuyetDinhDTO bangGia, int typeUpdate);
        Task UpdateTrangThaiHuyDuyet(int ID);
    }
}
