/*
 * Stores land price frame decisions together with their price rows, an optional attached file, a
 * change-history entry and a system notice. CreateKhungGiaDat saves the decision on its own first,
 * so that its key is known before the child rows that copy it are added and saved in a second
 * call. UpdateKhungGiaDat maps the model onto the stored decision, then reconciles the attachment
 * and upserts price rows with AddOrUpdate, saving once per land type item. It then replaces the
 * decision's notice and saves a final time. Both methods read each land type item's LOAI_KHUNG_GIA
 * to decide which of its nested entries become price rows, and skip items whose CAP is 0.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Repository.EntityFramework;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using AutoMapper;
using System.Data.Entity.Migrations;

namespace ZALVATIA.CSDLGIA.Services.BangGiaDat
{
    public class BangGiaDatService : GenericService<D_DULIEU_BANGGIA_DAT, int>, IBangGiaDatService
    {
        /// <summary>
        /// The repository goes to the base class, which exposes it as _repository. Both methods use
        /// it for lookups and deletes and to get the CSDLGIA2Entities context.
        /// </summary>
        public BangGiaDatService(IRepository<int> repository) : base(repository)
        {

        }

        /// <summary>
        /// The decision row is committed by the first SaveChanges; the price rows, file, history
        /// entry and notice are committed together by the last one.
        /// </summary>
        public void CreateKhungGiaDat(BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> model, int userId)
        {
            try
            {
                // This timestamp is reused as the history entry's date and in the notice text, so
                // both carry the same creation time.
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                // The service type name is looked up before any write because the notice text
                // below needs it.
                string tenLoaiDichVu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;

                // With isCapNhat set to 1, clearing the id makes the mapped decision a new row
                // instead of carrying the id of the decision the model was loaded from. The
                // history text below then records the older decision by SO_QUYETDINH_TTBS.
                if (model.isCapNhat == 1)
                {
                    model.BANGGIA_QUYETDINH_ID = 0;
                }

                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                D_BANGGIA_QUYETDINH quyetDinh = Mapper.Map<D_BANGGIA_QUYETDINH>(model);

                // Saving here makes the key assigned on insert available on quyetDinh. Every price
                // row, file and history entry below copies that key.
                db.Set<D_BANGGIA_QUYETDINH>().Add(quyetDinh);
                db.SaveChanges();

                // An item with CAP 0 adds nothing, and so does a LOAI_KHUNG_GIA outside the three
                // checked values. For example, a THEO_LOAI_XA item with 2 zones, each holding 3
                // urban-type entries of which 1 has LOAI 1, yields 2 rows.
                foreach (PhanLoaiDatDTO item in model.listKhungGiaDat)
                {
                    //thêm khung giá đất
                    if (item.CAP != 0)
                    {
                        // This branch keeps only entries with LOAI == 1, while THEO_LOAI_DO_THI
                        // keeps only LOAI == 0. Each kept entry gives one row keyed by zone and
                        // urban type, with that entry's min and max price.
                        if (item.LOAI_KHUNG_GIA == "THEO_LOAI_XA")
                        {
                            foreach (PhanVungKinhTeDTO phanvung in item.listPhanVungKT)
                            {
                                foreach (LoaiDoThiDTO doThi in phanvung.listDoThi)
                                {
                                    if (doThi.LOAI == 1)
                                    {
                                        var khungGiaDat = Mapper.Map<KhungGiaDatDTO, D_DULIEU_BANGGIA_DAT>(new KhungGiaDatDTO()
                                        {
                                            BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                                            LOAI_DAT_ID = item.LOAI_DAT_ID,
                                            LOAI_DICH_VU = model.LOAI_DICH_VU,
                                            PHANVUNG_KINHTE_ID = phanvung.PHANVUNG_KINHTE_ID,
                                            LOAI_DOTHI_ID = doThi.LOAI_DOTHI_ID,
                                            GIA_TOI_DA = doThi.GIA_TOI_DA,
                                            GIA_TOI_THIEU = doThi.GIA_TOI_THIEU
                                        });
                                        db.Set<D_DULIEU_BANGGIA_DAT>().Add(khungGiaDat);
                                    }
                                }
                            }
                        }

                        if (item.LOAI_KHUNG_GIA == "THEO_LOAI_DO_THI")
                        {
                            foreach (PhanVungKinhTeDTO phanvung in item.listPhanVungKT)
                            {
                                foreach (LoaiDoThiDTO doThi in phanvung.listDoThi)
                                {
                                    if (doThi.LOAI == 0)
                                    {
                                        var khungGiaDat = Mapper.Map<KhungGiaDatDTO, D_DULIEU_BANGGIA_DAT>(new KhungGiaDatDTO()
                                        {
                                            BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                                            LOAI_DAT_ID = item.LOAI_DAT_ID,
                                            LOAI_DICH_VU = model.LOAI_DICH_VU,
                                            PHANVUNG_KINHTE_ID = phanvung.PHANVUNG_KINHTE_ID,
                                            LOAI_DOTHI_ID = doThi.LOAI_DOTHI_ID,
                                            GIA_TOI_DA = doThi.GIA_TOI_DA,
                                            GIA_TOI_THIEU = doThi.GIA_TOI_THIEU
                                        });
                                        db.Set<D_DULIEU_BANGGIA_DAT>().Add(khungGiaDat);
                                    }
                                }
                            }
                        }

                        // This branch writes one row per zone, priced from the zone itself, and
                        // leaves LOAI_DOTHI_ID unset.
                        if (item.LOAI_KHUNG_GIA == "THEO_PHAN_VUNG_KINH_TE")
                        {
                            foreach (PhanVungKinhTeDTO phanvung in item.listPhanVungKT)
                            {
                                var khungGiaDat = Mapper.Map<KhungGiaDatDTO, D_DULIEU_BANGGIA_DAT>(new KhungGiaDatDTO()
                                {
                                    BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                                    LOAI_DAT_ID = item.LOAI_DAT_ID,
                                    LOAI_DICH_VU = model.LOAI_DICH_VU,
                                    PHANVUNG_KINHTE_ID = phanvung.PHANVUNG_KINHTE_ID,
                                    GIA_TOI_DA = phanvung.GIA_TOI_DA,
                                    GIA_TOI_THIEU = phanvung.GIA_TOI_THIEU
                                });
                                db.Set<D_DULIEU_BANGGIA_DAT>().Add(khungGiaDat);
                            }
                        }

                    }
                }

                // An attachment is stored only when DATA_FILE is non-empty. Encoding.ASCII turns
                // each character of the string into one byte, and any character above 127 becomes
                // '?'.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    db.Set<D_BANGGIA_FILE>().Add(file);
                }


                // The history text depends on two flags. With isCapNhat 0 it records a new
                // decision with SO_QUYET_DINH. Otherwise it records that SO_QUYETDINH_TTBS is
                // replaced by SO_QUYET_DINH when LOAI_QUYET_DINH is not 1, or supplemented by it
                // when it is 1. A null number is written as an empty string.
                HI_BANGGIA_QUYETDINH diff = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ? ("Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")) : (model.LOAI_QUYET_DINH != 1 ? ("Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")) : ("Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")))
                };
                db.Set<HI_BANGGIA_QUYETDINH>().Add(diff);

                try
                {
                    // The notice is built from the service type name, the optional effective from
                    // and to dates, the decision number if one is present, and the creation date.
                    // Each date is written as separate day, month and year numbers with no zero
                    // padding, so day 5 of month 3 reads "ngày 5 tháng 3". NGAY_TAO.Value cannot
                    // fail here because NGAY_TAO was set above.
                    C_THONGBAO_HETHONG thongbao = new C_THONGBAO_HETHONG()
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + tenLoaiDichVu + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString()
                    };
                    db.Set<C_THONGBAO_HETHONG>().Add(thongbao);
                }
                catch (Exception exc)
                {
                    throw exc;
                }

                // This save commits the price rows, file, history entry and notice added since the
                // first save.
                db.SaveChanges();
            }
            catch (Exception exc)
            {
                // Any failure, including one from either save, propagates to the caller.
                throw exc;
            }



        }

        /// <summary>
        /// The attachment is handled first, then the price rows per land type item, then the
        /// history entry and the replacement notice. Each land type item's rows are committed by
        /// their own SaveChanges before the final save.
        /// </summary>
        public void UpdateKhungGiaDat(int id, BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO> model, int userId)
        {
            #region update quyetdinh khunggiadat

            var db = _repository.GetDbContext<CSDLGIA2Entities>();

            // The decision is loaded from this context and the model's values are copied onto that
            // same instance before it is passed to the repository's Update.
            D_BANGGIA_QUYETDINH quyetDinh = db.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
            Mapper.Map(model, quyetDinh);
            _repository.Update(quyetDinh);

            #endregion

            #region update file dinh kem

            // The attachment follows these rules. If a file exists and FILE_CHANGED is true, all
            // files for the decision are deleted and the new one is added when DATA_FILE is
            // non-empty. If a file exists and DATA_FILE is empty, files are deleted whatever
            // FILE_CHANGED says. If no file exists, one is added only when DATA_FILE is non-empty.
            // For example, with an existing file, FILE_CHANGED false and DATA_FILE non-empty, the
            // stored file is left as it is.
            if (db.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
            {
                if (model.FILE_CHANGED == true)
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);

                    if (!string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        var file = new D_BANGGIA_FILE()
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        db.Set<D_BANGGIA_FILE>().Add(file);
                    }
                }

                // This check also runs after the FILE_CHANGED branch. With an empty DATA_FILE,
                // that branch added nothing, so the decision ends with no file.
                if(string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    db.Set<D_BANGGIA_FILE>().Add(file);
                }
            }


            #endregion

            #region update khunggiadat

            // AddOrUpdate without a key selector matches rows on the entity's primary key: a
            // mapped row whose key exists is updated, and any other row is inserted. Because each
            // branch saves at once, rows are committed item by item, ahead of the history entry
            // and notice.
            foreach (PhanLoaiDatDTO item in model.listKhungGiaDat)
            {
                if (item.CAP != 0)
                {
                    if (item.LOAI_KHUNG_GIA == "THEO_LOAI_XA")
                    {
                        // update

                        List<D_DULIEU_BANGGIA_DAT> lstUpdate = new List<D_DULIEU_BANGGIA_DAT>();

                        foreach (PhanVungKinhTeDTO phanvung in item.listPhanVungKT)
                        {
                            // Here the urban-type DTOs are mapped straight to entities through the
                            // AutoMapper configuration, filtered on LOAI the same way as on
                            // create.
                            D_DULIEU_BANGGIA_DAT[] data = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_DAT[]>(phanvung.listDoThi.Where(x => x.LOAI == 1).ToArray());
                            lstUpdate.AddRange(data);
                        }

                        db.D_DULIEU_BANGGIA_DAT.AddOrUpdate(lstUpdate.ToArray());

                        db.SaveChanges();

                    }

                    if (item.LOAI_KHUNG_GIA == "THEO_LOAI_DO_THI")
                    {
                        // update

                        List<D_DULIEU_BANGGIA_DAT> lstUpdate = new List<D_DULIEU_BANGGIA_DAT>();

                        foreach (PhanVungKinhTeDTO phanvung in item.listPhanVungKT)
                        {
                            D_DULIEU_BANGGIA_DAT[] data = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_DAT[]>(phanvung.listDoThi.Where(x => x.LOAI == 0).ToArray());
                            lstUpdate.AddRange(data);
                        }

                        db.D_DULIEU_BANGGIA_DAT.AddOrUpdate(lstUpdate.ToArray());

                        db.SaveChanges();
                    }

                    if (item.LOAI_KHUNG_GIA == "THEO_PHAN_VUNG_KINH_TE")
                    {
                        // update

                        List<D_DULIEU_BANGGIA_DAT> lstUpdate = new List<D_DULIEU_BANGGIA_DAT>();

                        // Only zones whose BANGGIA_QUYETDINH_ID equals id and whose LOAI_DAT_ID
                        // matches the item's are written; other zones in the list are left
                        // untouched.
                        D_DULIEU_BANGGIA_DAT[] data = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_DAT[]>(item.listPhanVungKT.Where(x => x.BANGGIA_QUYETDINH_ID == id && x.LOAI_DAT_ID == item.LOAI_DAT_ID).ToArray());
                        lstUpdate.AddRange(data);

                        db.D_DULIEU_BANGGIA_DAT.AddOrUpdate(lstUpdate.ToArray());
                        db.SaveChanges();
                    }

                }
            }

            #endregion

            #region tạo lịch sử sửa đổi vài bảng hi

            // Every update adds one history entry dated now, naming the model's decision number,
            // or an empty string if it has none.
            HI_BANGGIA_QUYETDINH diff = new HI_BANGGIA_QUYETDINH()
            {
                BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = DateTime.Now,
                NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
            };
            db.Set<HI_BANGGIA_QUYETDINH>().Add(diff);

            // The service type name feeds the rebuilt notice text below.
            var tenLoaiDichVu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;

            #endregion


            #region tạo thông báo hệ thống


            // Earlier notices for this decision are deleted through the repository before a new
            // one is built from the updated model.
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);

            try
            {
                // Unlike on create, NGAY_TAO is not set by this method, so it comes from the
                // model. A null NGAY_TAO makes .Value throw InvalidOperationException.
                C_THONGBAO_HETHONG thongbao = new C_THONGBAO_HETHONG()
                {
                    BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_TAO = model.NGUOI_TAO,
                    NGAY_TAO = model.NGAY_TAO,
                    NOI_DUNG = "Bảng " + tenLoaiDichVu + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString() + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString() + " năm " + model.HIEU_LUC_TU.Value.Year.ToString() : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString() + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString() + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString() : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day.ToString() + " Tháng " + model.NGAY_TAO.Value.Month.ToString() + " năm " + model.NGAY_TAO.Value.Year.ToString()
                };
                db.Set<C_THONGBAO_HETHONG>().Add(thongbao);
            }
            catch (Exception exc)
            {
                throw exc;
            }

            #endregion

            // This save commits the history entry, the new notice and any attachment added through
            // the context above.
            db.SaveChanges();
        }


        public void DeleteBangGiaDat()
        {
        }

        public void GetAllBangGiaDat()
        {

        }

        public void GetBangGiaDatById()
        {
        }

    }
}
