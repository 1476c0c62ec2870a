/*
 * Builds the edit-form data for one price decision. It loads the decision header, then each price
 * table linked to it through D_BANGGIA_QUYETDINH_CHBANGGIA, sorted by VI_TRI. For each table it
 * loads the columns, the rows in STT order, and each row's cell data limited to this decision.
 * Columns get a child count and a header level, and cells get a parent flag, so the form can draw
 * a two-level header.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {
        public BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> getBangGiaDuLieuEdit(int QuyetDinhId)
        {
            BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> result = new BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO>();

            result = Find<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO>>(x =>
                   x.BANGGIA_QUYETDINH_ID == QuyetDinhId);

            result.ListBangGia = new List<BangGiaDuLieuDTO>();
            // Table ids come from the link table, so a table appears only if it is linked to this
            // decision.
            var ListBangGiaId = _repository.Filter<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.BANGGIA_QUYETDINH_ID == QuyetDinhId).Select(x => x.CH_BANG_GIA_ID).ToList();
            var ListBangGia = Filter<CH_BANG_GIA, BangGiaDuLieuDTO>(x => ListBangGiaId.Contains(x.CH_BANG_GIA_ID)).OrderBy(x => x.VI_TRI)
                .ToList();

            foreach(var BangGiaDuLieu in ListBangGia)
            {
                if(BangGiaDuLieu != null)
                {
                    BangGiaDuLieu.BangGiaCot = new List<BangGiaCotDTO>();

                    BangGiaDuLieu.BangGiaCot.AddRange(Filter<CH_BANG_GIA_COT, BangGiaCotDTO>(x => x.CH_BANG_GIA_ID == BangGiaDuLieu.CH_BANG_GIA_ID).ToList());


                    foreach (var bgCot in BangGiaDuLieu.BangGiaCot)
                    {
                        // For example, A has no parent, B and C have COT_CHA_ID equal to A, and D
                        // stands alone. Then A gets TONG_SO_CON 2, LA_CHA true and HANG 1, B and C
                        // get HANG 2, and D gets HANG 1.
                        bgCot.TONG_SO_CON = BangGiaDuLieu.BangGiaCot.Count(x => x.COT_CHA_ID == bgCot.COT_ID);
                        bgCot.LA_CHA = BangGiaDuLieu.BangGiaCot.Any(x => x.COT_CHA_ID == bgCot.COT_ID);

                        if(bgCot.LA_CHA == true || (bgCot.LA_CHA == false && bgCot.COT_CHA_ID == null))
                        {
                            bgCot.HANG = 1;
                        }
                        else
                        {
                            bgCot.HANG = 2;
                        }

                        if (bgCot.LA_CHA == true)
                        {
                            // GROUP_COT is only ever set to true here, when some column has
                            // children. Otherwise it keeps its mapped value.
                            BangGiaDuLieu.GROUP_COT = true;
                        }
                    }

                    BangGiaDuLieu.BangGiaHang = new List<BangGiaHangDTO>();

                    BangGiaDuLieu.BangGiaHang.AddRange(Filter<CH_BANG_GIA_HANG, BangGiaHangDTO>(x => x.CH_BANG_GIA_ID == BangGiaDuLieu.CH_BANG_GIA_ID).OrderBy(x => x.STT).ToList());

                    foreach (var Hang in BangGiaDuLieu.BangGiaHang)
                    {
                        Hang.DuLieuBangGia = new List<BangGiaDuLieuHang>();

                        // Cells are grouped by LA_COT_GIA_TRI, then ordered by VI_TRI within each
                        // group.
                        Hang.DuLieuBangGia.AddRange(Filter<D_DULIEU_BANGGIA_CAUHINH, BangGiaDuLieuHang>(x =>
                            x.BANG_GIA_HANG_ID == Hang.BANG_GIA_HANG_ID &&
                            x.BANGGIA_QUYETDINH_ID == QuyetDinhId).OrderBy(x => x.LA_COT_GIA_TRI).ThenBy(x => x.VI_TRI).ToList());

                        foreach(var dlbg in Hang.DuLieuBangGia)
                        {
                            // The parent check looks only at this row's own cells for this
                            // decision.
                            dlbg.LA_COT_CHA = Hang.DuLieuBangGia.Any(x => x.COT_CHA_ID == dlbg.COT_ID);
                        }
                    }
                }

                result.ListBangGia.Add(BangGiaDuLieu);
            }
            

            return result;
        }
    }
}
