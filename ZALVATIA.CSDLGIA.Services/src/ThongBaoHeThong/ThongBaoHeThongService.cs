/*
 * Records system notices for price decisions and builds chart points from published price-table
 * cells. CreateThongBaoHeThong loads a decision by ID, maps it through AutoMapper into a notice
 * DTO, composes its text and saves a new notice row. Both chart methods use ChartData, which
 * filters numeric cells of published decisions and groups them by district within one province, or
 * by province when no province code is given. Each group's string values are then parsed and
 * averaged into its Data value.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong.ChartDTO;
using ZALVATIA.CSDLGIA.Services.ThongBaoHeThong;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.ThongBaoHeThong
{
    public partial class ThongBaoHeThongService : GenericService<C_THONGBAO_HETHONG, int>, IThongBaoHeThongService
    {
        public ThongBaoHeThongService(IRepository<int> repository)
            : base(repository)
        {
        }

        public void CreateThongBaoHeThong(int ID)
        {
            try
            {
                // The notice's text is read from the decision it announces.
                var item = Mapper.Map<ThongBaoHeThongDTO>(new C_THONGBAO_HETHONG { D_BANGGIA_QUYETDINH = _repository.GetDbContext<CSDLGIA2Entities>().Set<D_BANGGIA_QUYETDINH>().Find(ID) });
                // The notice is added to the context returned here and persisted by SaveChanges,
                // and any exception reaches the caller.
                var _db = _repository.GetDbContext<CSDLGIA2Entities>();
                item.BANGGIA_QUYETDINH_ID = ID;
                // The text is built by plain concatenation of fields mapped from the decision, so
                // a null field adds nothing to it.
                item.NOI_DUNG = item.TEN_DICH_VU + "áp dụng từ" + item.HIEU_LUC_TU + "đến " + item.HIEU_LUC_DEN + "được ban hành kèm theo" + item.SO_QUYET_DINH + "ngày" + item.NGAY_TAO;
                var model = Mapper.Map<C_THONGBAO_HETHONG>(item);
                _db.Set<C_THONGBAO_HETHONG>().Add(model);
                _db.SaveChanges();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        public async Task<List<ChartDTO>> getDataForChart(string maTinh, int loaiDat, string bangGiaDat)
        {
            List<ChartDTO> tmp = new List<ChartDTO>();
            tmp = getDataLinq(maTinh, loaiDat, bangGiaDat).ToList();
            foreach(var item in tmp)
            {
                // Values that fail decimal parsing count as 0 rather than being skipped, so they
                // pull the average down: "100", "abc" and "200" average to 100.
                var CC = item.DataString.Select(s => decimal.TryParse(s, out decimal d) ? d : 0).ToList();
                // The average is rounded to a whole number before scaling, so an average of 99.6
                // becomes 100 and then 125.
                item.Data = System.Math.Round(CC.Average(), 0) * 5 / 4;
            }
            return tmp;
        }

        public async Task<List<ChartDTO>> getDataForChart1( int loaiDat, string bangGiaDat)
        {
            List<ChartDTO> tmp = new List<ChartDTO>();
            tmp = getDataLinq1( loaiDat, bangGiaDat).ToList();
            foreach (var item in tmp)
            {
                var CC = item.DataString.Select(s => decimal.TryParse(s, out decimal d) ? d : 0).ToList();
                // Unlike the province chart, the rounded average is used unscaled.
                item.Data = System.Math.Round(CC.Average(), 0);
            }
            return tmp;
        }

        private List<ChartDTO> getDataLinq(string maTinh, int loaiDat, string bangGiaDat)
        {
            return ChartData(maTinh, loaiDat, bangGiaDat);
        }

        private List<ChartDTO> getDataLinq1(int loaiDat, string bangGiaDat)
        {
            return ChartData(null, loaiDat, bangGiaDat);
        }

        /// <summary>
        /// Number cells of published decisions for land type loaiDat in the tables named bangGiaDat,
        /// one point per district of province maTinh, or per province when maTinh is null.
        /// </summary>
        private List<ChartDTO> ChartData(string maTinh, int loaiDat, string bangGiaDat)
        {
            var cells = _repository.Filter<D_DULIEU_BANGGIA_CAUHINH>(x => x.LOAI_DAT_ID == loaiDat && x.GIA_TRI != null
                    && x.CH_COT.KIEU_GIA_TRI == "number" && x.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI == true
                    && x.CH_BANG_GIA_HANG.CH_BANG_GIA.TEN_BANG_GIA == bangGiaDat
                    && (maTinh == null || x.CH_BANG_GIA_HANG.CH_BANG_GIA.MA_TINH == maTinh))
                .Select(x => new { x.CH_BANG_GIA_HANG.CH_BANG_GIA.MA_TINH, x.CH_BANG_GIA_HANG.CH_BANG_GIA.MA_HUYEN, x.GIA_TRI }).ToList();
            // With a province code, cells that have no district code are grouped under the
            // province code itself. A label falls back to the raw key when no area matches, and
            // Tinh comes from the group's first cell.
            return cells.GroupBy(x => maTinh == null ? x.MA_TINH : (x.MA_HUYEN ?? x.MA_TINH)).Select(g => new ChartDTO
            {
                Label = _repository.Find<C_DIA_BAN>(d => d.MA_DIA_BAN == g.Key)?.TEN_DIA_BAN ?? g.Key,
                Tinh = g.First().MA_TINH,
                DataString = g.Select(x => x.GIA_TRI).ToList()
            }).ToList();
        }
    }
}
