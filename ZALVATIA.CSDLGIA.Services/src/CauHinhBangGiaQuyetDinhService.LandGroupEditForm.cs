/*
 * Builds the edit form for one price decision. It loads the decision record, then every price
 * table linked to it, along with each table's columns, rows and per-row cell data. Finally it
 * groups those tables under active price groups whose service type contains "DATUBNN". Column
 * hierarchy flags are derived in memory after loading, and groups left without tables are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository.EntityFramework;
using System.Transactions;
using System.Data.SqlClient;
using ZALVATIA.Utils.Repository;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {
        public BangGiaQuyetDinhFormDTO<NhomDatBangGiaDTO> getNhomBangGiaDuLieuEdit(int QuyetDinhId, string page)
        {
            var heSoMotMet = 1;
            BangGiaQuyetDinhFormDTO<NhomDatBangGiaDTO> rs = new BangGiaQuyetDinhFormDTO<NhomDatBangGiaDTO>();
            // The form DTO is mapped from the decision row whose id is QuyetDinhId; its
            // ListBangGia is reset here and filled at the end.
            rs = Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<NhomDatBangGiaDTO>>(x => x.BANGGIA_QUYETDINH_ID == QuyetDinhId);
            rs.ListBangGia = new List<NhomDatBangGiaDTO>();
            var listDuLieuBangGia = new List<BangGiaDuLieuDTO>();
            // Collects the table ids linked to the decision through the link entity; the next
            // query keeps only tables whose id appears in this list, ordered by VI_TRI.
            var listChBangGiaQD = _repository.Filter<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.BANGGIA_QUYETDINH_ID == QuyetDinhId).Select(x => x.CH_BANG_GIA_ID).ToList();
            var listBangGiaDL = Filter<CH_BANG_GIA, BangGiaDuLieuDTO>(x => listChBangGiaQD.Contains(x.CH_BANG_GIA_ID)).OrderBy(x => x.VI_TRI).ToList();
            foreach (var bg in listBangGiaDL)
            {
                if (bg != null)
                {
                    bg.BangGiaCot = new List<BangGiaCotDTO>();
                    bg.BangGiaCot.AddRange(Filter<CH_BANG_GIA_COT, BangGiaCotDTO>(x => x.CH_BANG_GIA_ID == (bg).CH_BANG_GIA_ID).ToList());
                    foreach (var bgCot in bg.BangGiaCot)
                    {
                        // Counts the direct children of this column; a column is a parent when at
                        // least one other column in the same table names it as COT_CHA_ID.
                        bgCot.TONG_SO_CON = bg.BangGiaCot.Count(x => x.COT_CHA_ID == bgCot.COT_ID);
                        bgCot.LA_CHA = (bg.BangGiaCot.Any(x => x.COT_CHA_ID == bgCot.COT_ID));
                        // Parents and top-level columns go in header row 1 and child columns in
                        // row 2; e.g. a parent with two children gives HANG 1 to the parent and
                        // HANG 2 to each child.
                        if (bgCot.LA_CHA == true || (bgCot.LA_CHA == false && bgCot.COT_CHA_ID == null))
                        {
                            bgCot.HANG = 1;
                        }
                        else
                        {
                            bgCot.HANG = 2;
                        }
                      
                        if (bgCot.LA_CHA == true)
                        {
                            // Flags the table as having grouped two-level headers once any column
                            // has children.
                            bg.GROUP_COT = true;
                        }
                    }
                    ;
                    bg.BangGiaHang = new List<BangGiaHangDTO>();
                    bg.BangGiaHang.AddRange(Filter<CH_BANG_GIA_HANG, BangGiaHangDTO>(x => x.CH_BANG_GIA_ID == bg.CH_BANG_GIA_ID).OrderBy(x => x.STT).ToList());
                    foreach (var Hang in bg.BangGiaHang)
                    {
                        Hang.DuLieuBangGia = new List<BangGiaDuLieuHang>();
                        // Cell data is filtered by both row and decision, so each decision keeps
                        // its own values, ordered by LA_COT_GIA_TRI then VI_TRI.
                        Hang.DuLieuBangGia.AddRange(Filter<D_DULIEU_BANGGIA_CAUHINH, BangGiaDuLieuHang>(x => x.BANG_GIA_HANG_ID == Hang.BANG_GIA_HANG_ID && x.BANGGIA_QUYETDINH_ID == QuyetDinhId).OrderBy(x => x.LA_COT_GIA_TRI).ThenBy(x => x.VI_TRI).ToList());
                        foreach (var dlbg in Hang.DuLieuBangGia)
                        {
                            dlbg.LA_COT_CHA = Hang.DuLieuBangGia.Any(x => x.COT_CHA_ID == dlbg.COT_ID);
                            // On the "capNhat" page a missing HE_SO defaults to heSoMotMet (1) and
                            // an existing value is kept; on any other page HE_SO ends up as 1.
                            if (page == "capNhat")
                            {
                                dlbg.HE_SO = !dlbg.HE_SO.HasValue ? heSoMotMet : dlbg.HE_SO;
                            }
                            else
                                dlbg.HE_SO = !dlbg.HE_SO.HasValue ? 1 : 1 ;
                        }
                    }
                }
                listDuLieuBangGia.Add(bg);
            }
            var listQuyetDinh = _repository.Filter<C_NHOM_BANG_GIA>(x => x.LOAI_DICH_VU.Contains("DATUBNN") && x.TRANG_THAI == 1)
                         .Select(x => new NhomDatBangGiaDTO()
                         {
                             TEN_NHOM_DAT = x.TEN_NHOM,
                             NHOM_BANG_GIA_ID = x.NHOM_BANG_GIA_ID,
                             NGAY_TAO = x.NGAY_TAO,
                             STT = x.STT
                         }).OrderBy(x => x.STT).ToList();
            foreach (var item in listQuyetDinh)
            {
                // Attaches loaded tables to a group by NHOM_BANG_GIA_ID; tables whose group is not
                // in this list are not returned.
                item.bangGiaDuLieus = listDuLieuBangGia.Where(x => x.NHOM_BANG_GIA_ID == item.NHOM_BANG_GIA_ID).ToList();
            }
            // Removes groups that received no tables.
            listQuyetDinh = listQuyetDinh.Where(x => x.bangGiaDuLieus.Count > 0).ToList();
            rs.ListBangGia=listQuyetDinh;
            return rs;
        }
    }
}
