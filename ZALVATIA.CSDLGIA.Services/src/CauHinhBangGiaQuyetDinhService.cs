/*
 * Assembles the tables with TRANG_THAI 1 for one LoaiDichVu and MaDiaBan, ordered by VI_TRI. Each
 * table is given its columns, its rows ordered by STT, and each row's cells. Every level comes
 * from a separate Filter call: one per table for columns, one per table for rows, and one per row
 * for cells. Header levels and parent flags are then worked out in memory from the loaded lists.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {
        public CauHinhBangGiaQuyetDinhService(IRepository<int> repository) : base(repository) { }

        public List<BangGiaDuLieuDTO> getBangGiaDuLieu(string LoaiDichVu,string MaDiaBan)
        {
            var BangGiaDuLieu = Filter<CH_BANG_GIA, BangGiaDuLieuDTO>(x => x.MA_DIA_BAN == MaDiaBan && x.LOAI_DICH_VU == LoaiDichVu && x.TRANG_THAI == 1).OrderBy(x => x.VI_TRI).ToList();
            foreach(BangGiaDuLieuDTO item in BangGiaDuLieu)
            {
                if(item != null)
                {
                    item.BangGiaCot = new List<BangGiaCotDTO>();
                    item.BangGiaCot.AddRange(Filter<CH_BANG_GIA_COT, BangGiaCotDTO>(x => x.CH_BANG_GIA_ID == item.CH_BANG_GIA_ID).ToList());

                    foreach(var bgCot in item.BangGiaCot)
                    {
                        // Children are counted only among this table's own columns, so a
                        // COT_CHA_ID pointing outside the table adds nothing.
                        bgCot.TONG_SO_CON = item.BangGiaCot.Count(x => x.COT_CHA_ID == bgCot.COT_ID);
                        bgCot.LA_CHA = item.BangGiaCot.Any(x => x.COT_CHA_ID == bgCot.COT_ID);

                        // A column goes on header row 1 if it has children or has no parent, and
                        // on row 2 otherwise. For example, column 3 with children gets 1, and its
                        // child column 5 gets 2.
                        if(bgCot.LA_CHA == true || (bgCot.LA_CHA == false && bgCot.COT_CHA_ID == null))
                        {
                            bgCot.HANG = 1;
                        }
                        else
                        {
                            bgCot.HANG = 2;
                        }

                        if(bgCot.LA_CHA == true)
                        {
                            // Once any column has children, GROUP_COT is set, and nothing here
                            // sets it back to false.
                            item.GROUP_COT = true;
                        }
                    }

                    item.BangGiaHang = new List<BangGiaHangDTO>();
                    item.BangGiaHang.AddRange(Filter<CH_BANG_GIA_HANG, BangGiaHangDTO>(x => x.CH_BANG_GIA_ID == item.CH_BANG_GIA_ID).OrderBy(x => x.STT).ToList());

                    foreach(var Hang in item.BangGiaHang)
                    {
                        Hang.DuLieuBangGia = new List<Data.Dto.BangGiaDuLieuHang>();
                        Hang.DuLieuBangGia.AddRange(Filter<CH_BANG_GIA_HANG_DULIEU, BangGiaDuLieuHang>(x => x.BANG_GIA_HANG_ID == Hang.BANG_GIA_HANG_ID ).OrderBy(x => x.LA_COT_GIA_TRI).ThenBy(x=> x.VI_TRI).ToList());
                        foreach(var dlbg in Hang.DuLieuBangGia)
                        {
                            // A cell counts as a parent when another cell in the same row names
                            // its COT_ID as COT_CHA_ID.
                            dlbg.LA_COT_CHA = Hang.DuLieuBangGia.Any(x => x.COT_CHA_ID == dlbg.COT_ID);
                        }
                    }
                }
            }

            return BangGiaDuLieu;
        }
    }
}
