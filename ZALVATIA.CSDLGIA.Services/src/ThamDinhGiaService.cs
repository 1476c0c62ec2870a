/*
 * Stores price tables for a decision header (D_BANGGIA_QUYETDINH), together with the header's
 * price rows, an optional attached file, a history entry and a system notification, and reads
 * tender results back as a paged query. Each write method takes the CSDLGIA2Entities context from
 * the repository. It mixes context.Set adds with repository Create, Update and Delete calls, and
 * each method ends with SaveChanges. The create paths save the header first, because every child
 * row is stamped with the key that save fills in. LOAI_TAI_SAN_ID picks the row table: 1 means
 * D_DULIEU_BANGGIA_TDG_TAISAN, and any other value means D_DULIEU_BANGGIA_TDG_NDBDS. GetAll and
 * GetAllKetQuaTSDauThau only build queries and write nothing.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services
{
    /// <summary>
    /// Service over D_DULIEU_BANGGIA_TDG_TAISAN keyed by int. Its methods also write the header,
    /// detail, file, history and notification tables through the shared context.
    /// </summary>
    public class ThamDinhGiaService : GenericService<D_DULIEU_BANGGIA_TDG_TAISAN, int>, IThamDinhGiaService
    {

        /// <summary>
        /// Only forwards the repository to GenericService. Every method below reaches the database
        /// through _repository and the context it hands out.
        /// </summary>
        public ThamDinhGiaService(IRepository<int> repository) : base(repository)
        {
        }

        // inherit Find, Create, Update, Delete from base

        // Extend define additional methods here
        public void CreateThamDinhGia(int userId, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model)
        {
            try
            {
                // Entities added through context.Set are written only when this context's
                // SaveChanges runs, so the adds below stay pending until then.
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                // These stamps go onto the form model itself, so the header map, the history row
                // and the notification text all read the same creation time and user.
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                model.LOAI_DICH_VU = "TDG";
                // LOAI_DICH_VU is fixed to "TDG" on the line before, so this lookup always fetches
                // that service type's display name, which is used later in the notification text.
                var loaiDichVu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;

                // When isCapNhat is 1, the incoming header key is cleared so the mapped entity is
                // inserted as a new header instead of carrying the key of the decision it
                // replaces.
                if (model.isCapNhat == 1)
                {
                    model.BANGGIA_QUYETDINH_ID = 0;
                }
                // Maps the form onto a new header entity. IS_DON_VI_NHAP and LOAI_TAI_SAN_ID are
                // set after the map, so they override whatever the map produced.
                var quyetDinhTDG = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                quyetDinhTDG.IS_DON_VI_NHAP = true;
                quyetDinhTDG.LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID;
                context.Set<D_BANGGIA_QUYETDINH>().Add(quyetDinhTDG);

                // This first save is needed because the child rows below read
                // quyetDinhTDG.BANGGIA_QUYETDINH_ID. Without it they would carry the unsaved key
                // value.
                context.SaveChanges();

                // The DTO items are stamped before mapping, so every mapped row inherits the
                // header key, the current time and the user.
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }
                // The value 1 sends all rows to the TAISAN table, and any other value sends them
                // to NDBDS. A single call never writes to both tables.
                if (model.LOAI_TAI_SAN_ID == 1)
                {
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_TAISAN[]>(model.ListBangGia.ToArray());
                    context.Set<D_DULIEU_BANGGIA_TDG_TAISAN>().AddRange(taiSan);
                }
                else
                {
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_NDBDS[]>(model.ListBangGia.ToArray());
                    context.Set<D_DULIEU_BANGGIA_TDG_NDBDS>().AddRange(taiSan);
                }

                // The file record is added only when DATA_FILE holds text. The string is stored as
                // its Encoding.ASCII bytes, one byte per character, and characters outside ASCII
                // become '?'.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE bANGGIA_FILE = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                    };
                    context.Set<D_BANGGIA_FILE>().Add(bANGGIA_FILE);
                }

                // The history text depends on isCapNhat and LOAI_QUYET_DINH. Example: isCapNhat 1,
                // SO_QUYETDINH_TTBS "12", SO_QUYET_DINH "34" gives "Cập nhật giá cho quyết định 12
                // được thay thế bởi quyết định 34". With isCapNhat 0 and LOAI_QUYET_DINH 1, the
                // text is "Thêm mới quyết định 34". A null number becomes an empty string.
                HI_BANGGIA_QUYETDINH hI_BANGGIA_QUYETDINH = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ?
                        (model.LOAI_QUYET_DINH == 1 ? "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "") : "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : ""))
                        : "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hI_BANGGIA_QUYETDINH);

                #region Thong bao he thong
                try
                {
                    C_THONGBAO_HETHONG tTHETHONG = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichVu + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tTHETHONG);
                }
                catch (Exception ex)
                {

                    throw ex;
                }
                #endregion
                // The second save writes the rows, the file, the history entry and the
                // notification together.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// Rewrites an existing header and its children under key id. The caller must send NGAY_TAO
        /// and LOAI_DICH_VU, because this path does not stamp them and the notification reads both.
        /// </summary>
        public void UpdateThamDinhGia(int id, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model,int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                // Loads the tracked header. Mapper.Map copies the form onto this same instance, so
                // the changes are picked up by the later save.
                var quyetDinhTDG = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

                Mapper.Map(model, quyetDinhTDG);
                quyetDinhTDG.IS_DON_VI_NHAP = true;
                quyetDinhTDG.LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID;
                _repository.Update<D_BANGGIA_QUYETDINH>(quyetDinhTDG);

                // An existing detail row gets only LOAI_TAI_SAN_ID and THOIDIEM_THAMDINH. A new
                // one is created only when the form carries SO_VB_TD; otherwise no detail row is
                // added.
                var thamDinhGiaTDG = context.D_BANGGIA_QUYETDINH_TDG.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

                if (thamDinhGiaTDG != null)
                {
                    thamDinhGiaTDG.LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID;
                    thamDinhGiaTDG.THOIDIEM_THAMDINH = model.THOIDIEM_THAMDINH;
                    _repository.Update<D_BANGGIA_QUYETDINH_TDG>(thamDinhGiaTDG);
                }
                else if (model.SO_VB_TD != null)
                {
                    var _banggia_qd_tdg = new D_BANGGIA_QUYETDINH_TDG()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID,
                        THOIDIEM_THAMDINH = model.THOIDIEM_THAMDINH,
                        MUC_DICH_TDG = model.MUC_DICH_TD,
                        THOI_HAN_TDG = model.THOI_HAN,
                        SO_VAN_BAN_TDG = model.SO_VB_TD,
                        NGAY_TAO = DateTime.Now,
                        NGUOI_TAO = userId,
                        DON_VI_TD_ID = model.DON_VI_ID
                    };

                    _repository.Create<D_BANGGIA_QUYETDINH_TDG>(_banggia_qd_tdg);
                }

                // File handling has four cases. Existing file, FILE_CHANGED true and data sent:
                // replace it. Existing file and empty data: delete it. Existing file, data sent
                // but FILE_CHANGED not true: keep it. No file and data sent: add one.
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        //delete file
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);

                        //create new
                        D_BANGGIA_FILE bANGGIA_FILE = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                        };
                        context.Set<D_BANGGIA_FILE>().Add(bANGGIA_FILE);
                    }
                    // This runs after the replace branch. The two conditions exclude each other,
                    // so a file just added above is never deleted here.
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE bANGGIA_FILE = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                    };
                    context.Set<D_BANGGIA_FILE>().Add(bANGGIA_FILE);
                }

                //delete
                _repository.Delete<D_DULIEU_BANGGIA_TDG_TAISAN>(x => x.BANGGIA_QUYETDINH_ID == id);
                // Rows are deleted from both row tables whatever the asset type, so changing
                // LOAI_TAI_SAN_ID leaves no rows behind in the other table.
                _repository.Delete<D_DULIEU_BANGGIA_TDG_NDBDS>(x => x.BANGGIA_QUYETDINH_ID == id);
                // The rows are stamped with the existing header id instead of a freshly generated
                // key, because the header keeps its key on update.
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }
                // The same table choice as on create: 1 goes to TAISAN, and every other value goes
                // to NDBDS.
                if (model.LOAI_TAI_SAN_ID == 1)
                {
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_TAISAN[]>(model.ListBangGia.ToArray());
                    context.Set<D_DULIEU_BANGGIA_TDG_TAISAN>().AddRange(taiSan);
                }
                else
                {
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_NDBDS[]>(model.ListBangGia.ToArray());
                    context.Set<D_DULIEU_BANGGIA_TDG_NDBDS>().AddRange(taiSan);
                }

                //insert
                HI_BANGGIA_QUYETDINH hI_BANGGIA_QUYETDINH = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hI_BANGGIA_QUYETDINH);

                // This uses the LOAI_DICH_VU sent by the caller; this path does not set it to
                // "TDG".
                var loaiDichVu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                // Earlier notifications for this header are deleted before the new one is added,
                // so the notification is replaced rather than accumulated.
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);


                #region Thong bao he thong
                try
                {
                    // The notification uses model.NGAY_TAO as the caller sent it, so a null value
                    // makes the .Value reads throw.
                    C_THONGBAO_HETHONG tTHETHONG = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichVu + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tTHETHONG);
                }
                catch (Exception ex)
                {

                    throw ex;
                }
                #endregion
                // One save writes the header, detail, file, row, history and notification changes
                // made through the context.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This variant differs from UpdateThamDinhGia in three ways: it sets the header status, it
        /// always ensures a detail row exists, and it links each price row to that detail's key.
        /// </summary>
        public void UpdateThamDinhGiaPheDuyet(int id, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var quyetDinhTDG = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

                Mapper.Map(model, quyetDinhTDG);
                if (quyetDinhTDG == null)
                {
                    quyetDinhTDG.LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID;
                    quyetDinhTDG.TRANG_THAI = 1;
                }
                else
                {
                    // The header status is set to 1 whatever the form says, while the detail row
                    // below takes model.TRANG_THAI.
                    quyetDinhTDG.LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID;
                    quyetDinhTDG.TRANG_THAI = 1;
                    _repository.Update<D_BANGGIA_QUYETDINH>(quyetDinhTDG);
                }

                var thamDinhGiaTDG = context.D_BANGGIA_QUYETDINH_TDG.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

                // The update also copies THOI_HAN, MUC_DICH_TD, SO_VB_TD, TRANG_THAI and
                // DON_VI_ID. With no detail row, one is created unconditionally, unlike the
                // SO_VB_TD check in UpdateThamDinhGia.
                if (thamDinhGiaTDG != null)
                {
                    thamDinhGiaTDG.THOI_HAN_TDG = model.THOI_HAN;
                    thamDinhGiaTDG.MUC_DICH_TDG = model.MUC_DICH_TD;
                    thamDinhGiaTDG.SO_VAN_BAN_TDG = model.SO_VB_TD;
                    thamDinhGiaTDG.LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID;
                    thamDinhGiaTDG.THOIDIEM_THAMDINH = model.THOIDIEM_THAMDINH;
                    thamDinhGiaTDG.TRANG_THAI = model.TRANG_THAI;
                    thamDinhGiaTDG.DON_VI_TD_ID = model.DON_VI_ID;
                    _repository.Update<D_BANGGIA_QUYETDINH_TDG>(thamDinhGiaTDG);
                }
                else
                {
                    var _banggia_qd_tdg = new D_BANGGIA_QUYETDINH_TDG()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID,
                        THOIDIEM_THAMDINH = model.THOIDIEM_THAMDINH,
                        MUC_DICH_TDG = model.MUC_DICH_TD,
                        THOI_HAN_TDG = model.THOI_HAN,
                        SO_VAN_BAN_TDG = model.SO_VB_TD,
                        NGAY_TAO = DateTime.Now,
                        NGUOI_TAO = userId,
                        DON_VI_TD_ID = model.DON_VI_ID,
                        TRANG_THAI = model.TRANG_THAI
                    };

                    _repository.Create<D_BANGGIA_QUYETDINH_TDG>(_banggia_qd_tdg);
                }

                // Uses the same four file cases as UpdateThamDinhGia: replace, delete on empty
                // data, keep, or add.
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        //delete file
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);

                        //create new
                        D_BANGGIA_FILE bANGGIA_FILE = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                        };
                        context.Set<D_BANGGIA_FILE>().Add(bANGGIA_FILE);
                    }
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE bANGGIA_FILE = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                    };
                    context.Set<D_BANGGIA_FILE>().Add(bANGGIA_FILE);
                }

                //delete
                _repository.Delete<D_DULIEU_BANGGIA_TDG_TAISAN>(x => x.BANGGIA_QUYETDINH_ID == id);
                // Both row tables are cleared before reinsert, as in UpdateThamDinhGia.
                _repository.Delete<D_DULIEU_BANGGIA_TDG_NDBDS>(x => x.BANGGIA_QUYETDINH_ID == id);
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;

                }
                if (model.LOAI_TAI_SAN_ID == 1)
                {
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_TAISAN[]>(model.ListBangGia.ToArray());
                    // Each mapped row is tied to the detail key read back by header id.
                    // FirstOrDefault gives the default int when no detail row is found.
                    var idT = context.D_BANGGIA_QUYETDINH_TDG.Where(x => x.BANGGIA_QUYETDINH_ID == id).Select(x => x.BANGGIA_QUYETDINH_TDG_ID).FirstOrDefault();
                    foreach (var item in taiSan)
                    {
                        item.BANGGIA_QUYETDINH_TDG_ID = idT;
                    }
                    context.Set<D_DULIEU_BANGGIA_TDG_TAISAN>().AddRange(taiSan);
                }
                else
                {
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_NDBDS[]>(model.ListBangGia.ToArray());
                    // The NDBDS rows get the same detail-key link as the TAISAN branch.
                    var idT = context.D_BANGGIA_QUYETDINH_TDG.Where(x => x.BANGGIA_QUYETDINH_ID == id).Select(x => x.BANGGIA_QUYETDINH_TDG_ID).FirstOrDefault();
                    foreach (var item in taiSan)
                    {
                        item.BANGGIA_QUYETDINH_TDG_ID = idT;
                    }
                    context.Set<D_DULIEU_BANGGIA_TDG_NDBDS>().AddRange(taiSan);
                }

                //insert
                HI_BANGGIA_QUYETDINH hI_BANGGIA_QUYETDINH = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hI_BANGGIA_QUYETDINH);

                // The service name comes from the caller's LOAI_DICH_VU, and the header's old
                // notifications are removed before the new one is added.
                var loaiDichVu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);


                #region Thong bao he thong
                try
                {
                    C_THONGBAO_HETHONG tTHETHONG = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichVu + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tTHETHONG);

                }
                catch (Exception ex)
                {

                    throw ex;
                }
                #endregion
                // A single save commits all context changes from this approval update.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates or refreshes the tender result for header id and replaces the header's price
        /// rows. It writes a history line but no notification.
        /// </summary>
        public void UpdateKetQuaDauThau(int id, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var quyetDinhTDG = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

                // Sum over decimal? skips null amounts and returns 0 for an empty list. Example:
                // THANH_TIEN_TD 100, null, 50 gives 150.
                decimal? giaGoiThau = model.ListBangGia.Sum(x => x.THANH_TIEN_TD);

                // Each row contributes SO_LUONG_TT times DON_GIA_TT. A row where either value is
                // null gives a null product, which the sum skips. Example: (2, 10) and (3, null)
                // gives 20.
                decimal? giaTrungThau = model.ListBangGia.Sum(x => ((decimal?)x.SO_LUONG_TT) * x.DON_GIA_TT);

                var ketQuaDauThau = context.D_BANGGIA_QUYETDINH_TTMS.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

                // With no result yet, one is created, including DON_VI_TTMS_ID. The update branch
                // leaves DON_VI_TTMS_ID unchanged but overwrites NGAY_TAO and NGUOI_TAO on every
                // call.
                if (ketQuaDauThau == null)
                {
                    ketQuaDauThau = new D_BANGGIA_QUYETDINH_TTMS();
                    ketQuaDauThau.BANGGIA_QUYETDINH_ID = id;
                    ketQuaDauThau.LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID;
                    ketQuaDauThau.TEN_NHA_THAU = model.TEN_NHA_THAU;
                    ketQuaDauThau.TEN_DU_AN = model.TEN_DU_AN;
                    ketQuaDauThau.HINH_THUC_LCNT = model.HINH_THUC_LCNT;
                    ketQuaDauThau.NGAY_DAU_THAU = model.NGAY_DAU_THAU;
                    ketQuaDauThau.NGAY_DUYET_KQ = model.NGAY_DUYET_KQ;
                    ketQuaDauThau.NGAY_TAO = DateTime.Now;
                    ketQuaDauThau.NGUOI_TAO = userId;
                    ketQuaDauThau.TRANG_THAI = model.TRANG_THAI;
                    ketQuaDauThau.DON_VI_TTMS_ID = model.DON_VI_TTMS_ID;
                    ketQuaDauThau.TEN_GOI_THAU = model.TEN_GOI_THAU;
                    ketQuaDauThau.GIA_GOI_THAU = giaGoiThau;
                    ketQuaDauThau.GIA_TRUNG_THAU = giaTrungThau;

                    context.D_BANGGIA_QUYETDINH_TTMS.Add(ketQuaDauThau);
                }
                else
                {
                    ketQuaDauThau.LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID;
                    ketQuaDauThau.TEN_NHA_THAU = model.TEN_NHA_THAU;
                    ketQuaDauThau.TEN_DU_AN = model.TEN_DU_AN;
                    ketQuaDauThau.HINH_THUC_LCNT = model.HINH_THUC_LCNT;
                    ketQuaDauThau.NGAY_DAU_THAU = model.NGAY_DAU_THAU;
                    ketQuaDauThau.NGAY_DUYET_KQ = model.NGAY_DUYET_KQ;
                    ketQuaDauThau.NGAY_TAO = DateTime.Now;
                    ketQuaDauThau.NGUOI_TAO = userId;
                    ketQuaDauThau.TRANG_THAI = model.TRANG_THAI;
                    ketQuaDauThau.TEN_GOI_THAU = model.TEN_GOI_THAU;
                    ketQuaDauThau.GIA_GOI_THAU = giaGoiThau;
                    ketQuaDauThau.GIA_TRUNG_THAU = giaTrungThau;
                }

                // Saves the tender result before the price rows are rewritten, so the result is
                // written even if the row steps below throw.
                context.SaveChanges();

                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }

                // Only the table that matches the asset type is cleared here, so rows left in the
                // other table from a different type remain.
                if (model.LOAI_TAI_SAN_ID == 1)
                {
                    _repository.Delete<D_DULIEU_BANGGIA_TDG_TAISAN>(x => x.BANGGIA_QUYETDINH_ID == id);
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_TAISAN[]>(model.ListBangGia.ToArray());
                    context.Set<D_DULIEU_BANGGIA_TDG_TAISAN>().AddRange(taiSan);
                }
                else
                {
                    _repository.Delete<D_DULIEU_BANGGIA_TDG_NDBDS>(x => x.BANGGIA_QUYETDINH_ID == id);
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_NDBDS[]>(model.ListBangGia.ToArray());
                    context.Set<D_DULIEU_BANGGIA_TDG_NDBDS>().AddRange(taiSan);
                }

                // The loaded header is used only for its key in this history line, whose text
                // cites SO_VAN_BAN_TDG when it is present.
                HI_BANGGIA_QUYETDINH hI_BANGGIA_QUYETDINH = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật kết quả đấu thầu " + (model.SO_VAN_BAN_TDG != null ? "theo số văn bản " + model.SO_VAN_BAN_TDG : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hI_BANGGIA_QUYETDINH);
                // The second save writes the replaced rows and the history entry.
                context.SaveChanges();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Creates an approved header with status 1 and IS_DON_VI_NHAP false, where
        /// CreateThamDinhGia sets true. It also adds a detail row and links every price row to both
        /// keys.
        /// </summary>
        public void CreateThamDinhGiaPheDuyet(int userId, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO> model)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                model.LOAI_DICH_VU = "TDG";
                // As in CreateThamDinhGia, LOAI_DICH_VU is fixed to "TDG" just before the name
                // lookup.
                var loaiDichVu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                var quyetDinhTDG = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                quyetDinhTDG.TRANG_THAI = 1;
                // The header's unit comes from DON_VI_DE_NGHI, while the detail row below takes
                // DON_VI_ID as its DON_VI_TD_ID.
                quyetDinhTDG.DON_VI_ID = model.DON_VI_DE_NGHI;
                quyetDinhTDG.LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID;
                quyetDinhTDG.IS_DON_VI_NHAP = false;
                context.Set<D_BANGGIA_QUYETDINH>().Add(quyetDinhTDG);

                // The header must be saved here so its generated key can be placed on the detail
                // row and the price rows.
                context.SaveChanges();

                D_BANGGIA_QUYETDINH_TDG dBANGGIA_QUYETDINH_TDG = new D_BANGGIA_QUYETDINH_TDG()
                {
                    BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                    LOAI_TAI_SAN_ID = model.LOAI_TAI_SAN_ID,
                    THOIDIEM_THAMDINH = model.THOIDIEM_THAMDINH,
                    MUC_DICH_TDG = model.MUC_DICH_TD,
                    THOI_HAN_TDG = model.THOI_HAN,
                    SO_VAN_BAN_TDG = model.SO_VB_TD,
                    NGAY_TAO = DateTime.Now,
                    NGUOI_TAO = userId,
                    DON_VI_TD_ID = model.DON_VI_ID,
                    TRANG_THAI = model.TRANG_THAI
                };

                // The loop below reads BANGGIA_QUYETDINH_TDG_ID from this object, so the rows get
                // the detail's key only if it is set by the time Create returns.
                _repository.Create<D_BANGGIA_QUYETDINH_TDG>(dBANGGIA_QUYETDINH_TDG);


                // Each DTO item is stamped with both parent keys, the time and the user before
                // mapping, so the mapped rows inherit all four.
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                    item.BANGGIA_QUYETDINH_TDG_ID = dBANGGIA_QUYETDINH_TDG.BANGGIA_QUYETDINH_TDG_ID;
                }
                if (model.LOAI_TAI_SAN_ID == 1)
                {
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_TAISAN[]>(model.ListBangGia.ToArray());
                    context.Set<D_DULIEU_BANGGIA_TDG_TAISAN>().AddRange(taiSan);
                }
                else
                {
                    var taiSan = Mapper.Map<D_DULIEU_BANGGIA_TDG_NDBDS[]>(model.ListBangGia.ToArray());
                    context.Set<D_DULIEU_BANGGIA_TDG_NDBDS>().AddRange(taiSan);
                }

                // The file is stored only when DATA_FILE is non-empty, as ASCII bytes, just as in
                // CreateThamDinhGia.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE bANGGIA_FILE = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE),
                    };
                    context.Set<D_BANGGIA_FILE>().Add(bANGGIA_FILE);
                }

                // The history wording follows the same isCapNhat and LOAI_QUYET_DINH rules as
                // CreateThamDinhGia. This path does not clear the header key when isCapNhat is 1.
                HI_BANGGIA_QUYETDINH hI_BANGGIA_QUYETDINH = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ?
                        (model.LOAI_QUYET_DINH == 1 ? "Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "") : "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : ""))
                        : "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(hI_BANGGIA_QUYETDINH);

                #region Thong bao he thong
                try
                {
                    C_THONGBAO_HETHONG tTHETHONG = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhTDG.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichVu + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tTHETHONG);
                }
                catch (Exception ex)
                {

                    throw ex;
                }
                #endregion
                // The second save writes the rows, the file, the history entry and the
                // notification.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// Tender results, projected from D_BANGGIA_QUYETDINH_TTMS through its KetQuaDauThauDTO map.
        /// </summary>
        public IQueryable<KetQuaDauThauDTO> GetAll()
        {
            // Returns a query without running it. Callers can add filters, sorting and paging
            // before anything reaches the database.
            return Filter<D_BANGGIA_QUYETDINH_TTMS, KetQuaDauThauDTO>();
        }

        /// <summary>
        /// Applies predicates, then sort, then paging to the tender-result query. Example: with
        /// StartingIndex 20, PageSize 10 and a sort, it yields results 21 to 30.
        /// </summary>
        public IQueryable<KetQuaDauThauDTO> GetAllKetQuaTSDauThau(PagingParams<D_BANGGIA_QUYETDINH_TTMS, KetQuaDauThauDTO> pagingParams)
        {
            var curent = GetAll();
            if (pagingParams.Predicates != null && pagingParams.Predicates.Any())
            {
                // Filtering is applied only when at least one predicate is present; a null or
                // empty list leaves the query unfiltered.
                curent = curent.WhereMany(pagingParams.Predicates);
            }
            if (pagingParams.SortExpression != null)
            {
                // Skip is applied only inside the sort branch. Without a SortExpression,
                // StartingIndex is ignored and only the Take below limits the result.
                curent = curent.OrderBy(pagingParams.SortExpression);
                if (pagingParams.StartingIndex > 0)
                    curent = curent.Skip(pagingParams.StartingIndex);
            }
            // A PageSize of 0 or less means no limit, so every matching row is returned.
            if (pagingParams.PageSize > 0)
            {
                curent = curent.Take(pagingParams.PageSize);
            }
            return curent;
        }
    }
}
