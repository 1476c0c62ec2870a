/*
 * Creates a price-table decision record and all rows that depend on it, inside one database
 * transaction. CreateDuLieuBangGia stamps the model with the creator and the current time, maps it
 * to D_BANGGIA_QUYETDINH, and sets its public flag from the service type's configuration. It saves
 * that record first so that its key can be copied into every child row. It then adds an optional
 * file, one link row per CH_BANG_GIA_ID, one data cell per configured row cell, a history entry
 * and a system notice, commits, and returns 1.
 */
using ZALVATIA.CSDLGIA.Data;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Data.Entity;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {
        
        public int CreateDuLieuBangGia(BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model, int userId)
        {
            model.NGAY_TAO = DateTime.Now;
            model.NGUOI_TAO = userId;
            var context = _repository.GetDbContext<CSDLGIA2Entities>();
            // When isCapNhat is 1 or 2, the key is reset to 0 so the mapped entity is added as a
            // new record instead of carrying the key supplied in the model.
            if (model.isCapNhat == 1 || model.isCapNhat == 2)
            {
                model.BANGGIA_QUYETDINH_ID = 0;
            }
            D_BANGGIA_QUYETDINH bgqd = AutoMapper.Mapper.Map<D_BANGGIA_QUYETDINH>(model);

            C_LOAI_DICHVU loaidichvu = _repository.Find<C_LOAI_DICHVU>(x=>x.ID == model.LOAI_DICH_VU);
            // TRANG_THAI_CONG_KHAI becomes true only when the service type has TRANG_THAI_CAU_HINH
            // equal to 1 and the model's TRANG_THAI is also 1. Every other combination stores
            // false.
            if (loaidichvu.TRANG_THAI_CAU_HINH == 1)
            {
                if (model.TRANG_THAI == 1)
                {
                    bgqd.TRANG_THAI_CONG_KHAI = true;
                }
                else
                {
                    bgqd.TRANG_THAI_CONG_KHAI = false;
                }
            }
            else
            {
                bgqd.TRANG_THAI_CONG_KHAI = false;
            }

            using (var transaction = context.Database.BeginTransaction())
            {
            context.Set<D_BANGGIA_QUYETDINH>().Add(bgqd);
            // This first save comes before any child row is built, because
            // bgqd.BANGGIA_QUYETDINH_ID is read afterwards by the file, link, data, history and
            // notice rows.
            context.SaveChanges();
             if (!string.IsNullOrEmpty(model.DATA_FILE))
            {
                D_BANGGIA_FILE file = new D_BANGGIA_FILE
                {
                    BANGGIA_QUYETDINH_ID = bgqd.BANGGIA_QUYETDINH_ID,
                    TEN_FILE = model.TEN_FILE,
                    DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                };
                context.Set<D_BANGGIA_FILE>().Add(file);
            }
            foreach (var item in model.ListBangGia)
            {
                D_BANGGIA_QUYETDINH_CHBANGGIA chbanggia = new D_BANGGIA_QUYETDINH_CHBANGGIA();
                chbanggia.ID = Guid.NewGuid();
                chbanggia.BANGGIA_QUYETDINH_ID = bgqd.BANGGIA_QUYETDINH_ID;
                chbanggia.CH_BANG_GIA_ID = item.CH_BANG_GIA_ID;
                context.Set<D_BANGGIA_QUYETDINH_CHBANGGIA>().Add(chbanggia);

                List<D_DULIEU_BANGGIA_CAUHINH> ListDuLieu = new List<D_DULIEU_BANGGIA_CAUHINH>();
                // Rows are handled in STT order. The row's first cell with KIEU_GIA_TRI "label"
                // supplies tenkhuVal, which is an empty string when no such cell exists.
                foreach (var AllHang in item.BangGiaHang.OrderBy(x=>x.STT))
                {
                    var tenkhu = AllHang.DuLieuBangGia.Find(x => x.KIEU_GIA_TRI == "label");
                    string tenkhuVal = tenkhu != null ? tenkhu.GIA_TRI : "";

                    // The cells to write come from the stored CH_BANG_GIA_HANG_DULIEU
                    // configuration for this row, not from the submitted cells. Submitted values
                    // are matched to them by HANG_DULIEU_ID.
                    foreach (var DuLieu in _repository.Filter<CH_BANG_GIA_HANG_DULIEU>(x=>x.BANG_GIA_HANG_ID == AllHang.BANG_GIA_HANG_ID).OrderBy(x=>x.CH_BANG_GIA_HANG.STT).ToList())
                    {
                        D_DULIEU_BANGGIA_CAUHINH hang = new D_DULIEU_BANGGIA_CAUHINH();
                        hang.CH_BANG_GIA_ID = item.CH_BANG_GIA_ID;
                        hang.ID = Guid.NewGuid();
                        hang.HANG_DULIEU_ID = DuLieu.HANG_DULIEU_ID;
                        hang.BANG_GIA_HANG_ID = DuLieu.BANG_GIA_HANG_ID;
                        hang.COT_ID = DuLieu.COT_ID;
                        hang.BANGGIA_QUYETDINH_ID = bgqd.BANGGIA_QUYETDINH_ID;
                        hang.NGUOI_TAO = userId;
                        hang.NGAY_TAO = DateTime.Now;
                        hang.LOAI_DICH_VU = model.LOAI_DICH_VU;
                        // TEN_KV_DV_HC and LOAI_DAT_ID are filled only for the DATUBNN and DATCL
                        // service types.
                        if (model.LOAI_DICH_VU == "DATUBNN" || model.LOAI_DICH_VU == "DATCL")
                        {
                            hang.TEN_KV_DV_HC = tenkhuVal;
                            hang.LOAI_DAT_ID = item.LOAI_DAT_ID;
                        }
                        BangGiaDuLieuHang HangDuLieuBangGia =AllHang.DuLieuBangGia.Where(x => x.HANG_DULIEU_ID == DuLieu.HANG_DULIEU_ID).FirstOrDefault();
                        if (HangDuLieuBangGia != null)
                        {
                            if (model.IS_CAPNHAT_HESO == 2)
                            {
                                // The coefficient is applied only when IS_CAPNHAT_HESO is 2, the
                                // type is DATUBNN, and the cell is a non-null "number". For
                                // example, GIA_TRI "1000" with HE_SO 2 stores GIA_TRI_OLD "1000"
                                // and GIA_TRI "2000".
                                if (model.LOAI_DICH_VU == "DATUBNN" && HangDuLieuBangGia.KIEU_GIA_TRI == "number" && HangDuLieuBangGia.GIA_TRI != null)
                                {
                                    hang.HE_SO = HangDuLieuBangGia.HE_SO;
                                    hang.GIA_TRI_OLD = HangDuLieuBangGia.GIA_TRI;
                                    hang.GIA_TRI = (decimal.Parse(HangDuLieuBangGia.GIA_TRI) * (HangDuLieuBangGia.HE_SO)).ToString();
                                }
                                else
                                {
                                    hang.GIA_TRI = HangDuLieuBangGia.GIA_TRI;
                                }
                            }
                            else
                            {
                                hang.GIA_TRI = HangDuLieuBangGia.GIA_TRI;
                            }

                            
                        }
                        else
                        {
                            // A configured cell with no matching submitted value is still written,
                            // with a null GIA_TRI.
                            hang.GIA_TRI = null;
                        }

                        ListDuLieu.Add(hang);
                    }
                }
                context.Set<D_DULIEU_BANGGIA_CAUHINH>().AddRange(ListDuLieu);
            }
            // The link rows and data cells are saved here, before the history row is added.
            _repository.SaveChanges();
            HI_BANGGIA_QUYETDINH hibgqd = new HI_BANGGIA_QUYETDINH
            {
                BANGGIA_QUYETDINH_ID = bgqd.BANGGIA_QUYETDINH_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = model.NGAY_TAO,
                NOI_DUNG = model.SO_QUYET_DINH != null ? "Thêm mới quyết định " + model.SO_QUYET_DINH : ""
            };
            context.Set<HI_BANGGIA_QUYETDINH>().Add(hibgqd);
            try
            {
                C_THONGBAO_HETHONG th = new C_THONGBAO_HETHONG
                {
                    BANGGIA_QUYETDINH_ID = bgqd.BANGGIA_QUYETDINH_ID,
                    NGUOI_TAO = model.NGUOI_TAO,
                    NGAY_TAO = model.NGAY_TAO,
                    NOI_DUNG = "Bảng " + loaidichvu.TEN_LOAI_DICHVU + (model.HIEU_LUC_TU==null ? "" :(" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng "+ model.HIEU_LUC_TU.Value.Month +" năm "+ model.HIEU_LUC_TU.Value.Year)) + (model.HIEU_LUC_DEN == null ? "" : (" đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year )) + " được ban hành " + ( model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày "+ model.NGAY_TAO.Value.Day +" Tháng " + model.NGAY_TAO.Value.Month+ " năm "+ model.NGAY_TAO.Value.Year
                };
                context.Set<C_THONGBAO_HETHONG>().Add(th);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            // This last save writes the history and the notice. If any step throws before Commit,
            // leaving the using block disposes the transaction without committing it.
            context.SaveChanges();
            transaction.Commit();
            return 1;
            }
        }
    }

}
