/*
 * Declares the service contract for D_DULIEU_BANGGIA_GDDT entities keyed by Int32, with an
 * asynchronous create, a synchronous update and DeleteByQuyetDinhId, each taking a user id.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Base;
using System;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu.DichVuDaoTao
{
    public interface IServiceDichVuDaoTao : IGenericService<D_DULIEU_BANGGIA_GDDT, Int32>
    {
        Task CreateDichVuDaoTao(BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO> model, int userId);
        void UpdateDichVuDaoTao(int id, BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO> model, int userId);
        void DeleteByQuyetDinhId(int id, int userId);
        void GetAllDichVuDaoTao();

        void GetDichVuDaoTaoById();

        /// <summary>
        /// CheckDublicate has two overloads returning bool, and the second also takes a linhVuc
        /// string.
        /// </summary>
        bool CheckDublicate(string ma, string loaidichvu);
        bool CheckDublicate(string ma, string loaidichvu, string linhVuc);
    }
}
