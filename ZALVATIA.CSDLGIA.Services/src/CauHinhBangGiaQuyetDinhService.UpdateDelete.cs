/*
 * Updates a price-table decision and rebuilds the rows that depend on it, and deletes a decision
 * together with those rows. UpdateDuLieuBangGia maps the form onto the decision entity tracked by
 * the repository's context and sets its public flag from the service type's configuration. It then
 * replaces or removes the attached file, deletes and re-creates every data cell from the
 * configured rows and columns, adds a history entry, replaces the system notice, and finishes with
 * SaveChanges on that context. DeleteByQuyetDinhId removes the child rows and saves, then removes
 * the decision and saves again.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService : GenericService<CH_BANG_GIA, int>, ICauHinhBangGiaQuyetDinhService
    {
        /// <summary>
        /// Returns the id it was given. Rows added through dbContext.Set are only written by the
        /// SaveChanges call at the end.
        /// </summary>
        public int UpdateDuLieuBangGia(int QuyetDinhId, BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO> model, int userId)
        {
            var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
            // Find returns the tracked entity, so later assignments to query are picked up by the
            // context.
            var query = dbContext.D_BANGGIA_QUYETDINH.Find(QuyetDinhId);
            var qdTTBS = dbContext.D_BANGGIA_QUYETDINH.Find(model.QUYETDINH_TTBS);
            // For decision type 2, the decision named by QUYETDINH_TTBS gets the form's validity
            // range copied onto it.
            if (model.LOAI_QUYET_DINH == 2)
            {
                qdTTBS.HIEU_LUC_TU = model.HIEU_LUC_TU;
                qdTTBS.HIEU_LUC_DEN = model.HIEU_LUC_DEN;
                _repository.Update(new D_BANGGIA_QUYETDINH[] { qdTTBS });
            }

            // The id is put into the form before mapping, so the mapping leaves the tracked
            // entity's key unchanged.
            model.BANGGIA_QUYETDINH_ID = QuyetDinhId;
            AutoMapper.Mapper.Map(model, query);

            var ischanged = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU);
            // The public flag is true only when the service type's TRANG_THAI_CAU_HINH is 1 and
            // the form's TRANG_THAI is 1. For example, configuration 1 with status 0 gives false,
            // and configuration 0 gives false whatever the status is.
            if (ischanged.TRANG_THAI_CAU_HINH == 1)
            {
                if (model.TRANG_THAI == 1)
                {
                    query.TRANG_THAI_CONG_KHAI = true;
                }
                else
                    query.TRANG_THAI_CONG_KHAI = false;
            }
            else
            {
                query.TRANG_THAI_CONG_KHAI = false;
            }

            _repository.Update(new D_BANGGIA_QUYETDINH[] { query });

            // If files exist and FILE_CHANGED is set with data, the files are replaced. If files
            // exist and the data is empty, they are deleted. If files exist with data but
            // FILE_CHANGED is not set, they are kept. If there are no files and data is present, a
            // new file is added.
            if (dbContext.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == QuyetDinhId).Count() > 0)
            {
                if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == QuyetDinhId);
                    D_BANGGIA_FILE nFile = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = QuyetDinhId,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    dbContext.Set<D_BANGGIA_FILE>().Add(nFile);
                }

                if (string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == QuyetDinhId);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {

                    D_BANGGIA_FILE nFile = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = QuyetDinhId,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    dbContext.Set<D_BANGGIA_FILE>().Add(nFile);
                }
            }

            // All existing cells of this decision are deleted before rebuilding, so any cell not
            // produced by the loop below is gone after saving.
            _repository.Delete<D_DULIEU_BANGGIA_CAUHINH>(x => x.BANGGIA_QUYETDINH_ID == QuyetDinhId);
            foreach (var item in model.ListBangGia)
            {

                List<D_DULIEU_BANGGIA_CAUHINH> lstAdd = new List<D_DULIEU_BANGGIA_CAUHINH>();
                // Rows are handled in STT order.
                foreach (var AllHang in item.BangGiaHang.OrderBy(x => x.STT).ToList())
                {
                    // The row's "label" cell supplies TEN_KV_DV_HC for the DATUBNN and DATCL
                    // service types. If the row has no label cell, an empty string is used.
                    var label = AllHang.DuLieuBangGia.Find((x) =>
                    {
                        return x.KIEU_GIA_TRI == "label";
                    });
                    var labelValue = label != null ? label.GIA_TRI : "";
                    // The cells to create come from the configuration table, not from the form.
                    // Each configured cell yields one record, even when the form has no value for
                    // it.
                    var listDuLieu = _repository.Filter<CH_BANG_GIA_HANG_DULIEU>(x => x.BANG_GIA_HANG_ID == AllHang.BANG_GIA_HANG_ID).OrderBy(x => x.CH_BANG_GIA_HANG.STT).ToList();
                    foreach (var DuLieu in listDuLieu)
                    {
                        var Add = new D_DULIEU_BANGGIA_CAUHINH();
                        Add.ID = Guid.NewGuid();
                        Add.CH_BANG_GIA_ID = item.CH_BANG_GIA_ID;
                        Add.HANG_DULIEU_ID = DuLieu.HANG_DULIEU_ID;
                        Add.BANG_GIA_HANG_ID = DuLieu.BANG_GIA_HANG_ID;
                        Add.COT_ID = DuLieu.COT_ID;
                        Add.BANGGIA_QUYETDINH_ID = query.BANGGIA_QUYETDINH_ID;
                        Add.NGUOI_TAO = userId;
                        Add.NGAY_TAO = DateTime.Now;
                        Add.LOAI_DICH_VU = model.LOAI_DICH_VU;
                        if (model.LOAI_DICH_VU == "DATUBNN" || model.LOAI_DICH_VU == "DATCL")
                        {
                            Add.TEN_KV_DV_HC = labelValue;
                            Add.LOAI_DAT_ID = item.LOAI_DAT_ID;
                        }

                        // The form value is matched by HANG_DULIEU_ID, and the first match wins.
                        // With no match, GIA_TRI stays null.
                        var hangDuLieu = AllHang.DuLieuBangGia.Where(x => x.HANG_DULIEU_ID == DuLieu.HANG_DULIEU_ID).FirstOrDefault();
                        if (hangDuLieu != null)
                        {
                            if (model.IS_CAPNHAT_HESO == 2)
                            {
                                // The value is recomputed from the coefficient only when
                                // IS_CAPNHAT_HESO is 2, the type is DATUBNN, the cell is numeric
                                // and both values are present. For example, an old value of 100000
                                // with HE_SO 1.5 gives 150000. decimal.Parse uses the current
                                // culture and throws on text it cannot parse.
                                if (model.LOAI_DICH_VU == "DATUBNN" && hangDuLieu.KIEU_GIA_TRI == "number" && hangDuLieu.GIA_TRI != null && hangDuLieu.GIA_TRI_OLD != null)
                                {
                                    Add.HE_SO = hangDuLieu.HE_SO;
                                    Add.GIA_TRI = (decimal.Parse(hangDuLieu.GIA_TRI_OLD) * hangDuLieu.HE_SO).ToString();
                                }
                                else
                                {
                                    Add.GIA_TRI = hangDuLieu.GIA_TRI;
                                }
                            }
                            else
                            {
                                Add.GIA_TRI = hangDuLieu.GIA_TRI;
                            }
                        }
                        else
                        {
                            Add.GIA_TRI = null;
                        }
                        lstAdd.Add(Add);
                    }
                }
                dbContext.Set<D_DULIEU_BANGGIA_CAUHINH>().AddRange(lstAdd);
            }

            // The history text is the fixed prefix followed by the decision number, or nothing
            // when the number is null.
            var hiddenItem = new HI_BANGGIA_QUYETDINH
            {
                BANGGIA_QUYETDINH_ID = query.BANGGIA_QUYETDINH_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = DateTime.Now,
                NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
            };
            dbContext.Set<HI_BANGGIA_QUYETDINH>().Add(hiddenItem);

            // Earlier notices for this decision are removed, so exactly one notice is added per
            // update.
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == QuyetDinhId);
            try
            {
                C_THONGBAO_HETHONG hopthu = new C_THONGBAO_HETHONG
                {
                    BANGGIA_QUYETDINH_ID = query.BANGGIA_QUYETDINH_ID,
                    NGUOI_TAO = model.NGUOI_TAO,
                    NGAY_TAO = model.NGAY_TAO,
                    NOI_DUNG = "Bảng "+ ischanged.TEN_LOAI_DICHVU + ((model.HIEU_LUC_TU != null)? (" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year) :"")
                                                              + (model.HIEU_LUC_DEN != null? (" đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year):"")
                                                              + " được ban hành " + (model.SO_QUYET_DINH != null ? ("kèm theo Quyết định " + model.SO_QUYET_DINH):"")+" ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                };
                dbContext.Set<C_THONGBAO_HETHONG>().Add(hopthu);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Every change to this context is persisted here.
            dbContext.SaveChanges();

            return QuyetDinhId;
        }


        public void DeleteByQuyetDinhId(int id, int userId)
        {
            // Child rows are deleted and saved first, so the decision row is removed only in the
            // second SaveChanges.
            _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_DULIEU_BANGGIA_CAUHINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.SaveChanges();
            _repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            _repository.SaveChanges();
        }

    }
}
