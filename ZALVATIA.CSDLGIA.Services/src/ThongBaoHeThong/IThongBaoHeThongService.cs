/*
 * Service contract over C_THONGBAO_HETHONG entities keyed by int, adding a synchronous create by
 * ID and two asynchronous ChartDTO list queries.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong.ChartDTO;
using ZALVATIA.Utils.Service.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.ThongBaoHeThong
{
    public interface IThongBaoHeThongService : IGenericService<C_THONGBAO_HETHONG, int>
    {
        void CreateThongBaoHeThong(int ID);
        Task<List<ChartDTO>> getDataForChart(string maTinh, int loaiDat, string bangGiaDat);
        /// <summary>
        /// Takes the same arguments as getDataForChart without maTinh.
        /// </summary>
        Task<List<ChartDTO>> getDataForChart1(int loaiDat, string bangGiaDat);
    }
}
