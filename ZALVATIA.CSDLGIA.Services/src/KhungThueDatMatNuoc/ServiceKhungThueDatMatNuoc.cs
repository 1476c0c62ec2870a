/*
 * Saves price-decision records (D_BANGGIA_QUYETDINH) with their D_DULIEU_BANGGIA_KGTDMN price
 * rows, an optional attached file, an update-history entry and a system announcement, all through
 * one CSDLGIA2Entities context taken from the repository. Create adds the decision and saves once
 * to obtain its generated ID, then stamps that ID onto every dependent row before a second save.
 * Update loads the existing decision by ID, maps the form onto it, replaces the price rows,
 * reconciles the file, and rebuilds the announcement before one final save. Both methods map DTOs
 * to entities with the static AutoMapper mapper, so its mappings must be configured before either
 * runs.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services.KhungThueDatMatNuoc
{
    public class ServiceKhungThueDatMatNuoc : GenericService<D_DULIEU_BANGGIA_KGTDMN,int>, IServiceKhungThueDatMatNuoc
    {
        public ServiceKhungThueDatMatNuoc(IRepository<int> repository) : base(repository)
        {

        }


        /// <summary>
        /// The creation time and user are written onto the form model before mapping, so they flow
        /// into the decision entity; model.NGAY_TAO is then reused as the history date and in the
        /// announcement text, so all three share one timestamp.
        /// </summary>
        public void CreateKhungThueDatMatNuoc(BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO> model, int userId)
        {
            try
            {
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;

                // The service-type name is looked up before any write and is used only in the
                // announcement text.
                string _tendichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                // When isCapNhat is 1, the incoming decision ID is cleared to 0 so the mapped
                // entity is added as a new decision rather than carrying the ID of the decision
                // being updated.
                if(model.isCapNhat == 1)
                {
                    model.BANGGIA_QUYETDINH_ID = 0;
                }
                CSDLGIA2Entities db = _repository.GetDbContext<CSDLGIA2Entities>();
                var item = AutoMapper.Mapper.Map<D_BANGGIA_QUYETDINH>(model);

                //bang gia QD
                db.Set<D_BANGGIA_QUYETDINH>().Add(item);
                // The first SaveChanges is what assigns the generated BANGGIA_QUYETDINH_ID; the
                // price rows, file, history and announcement below all copy it, so they must be
                // built after this call. A failure later rolls this decision row back with the
                // caller's transaction.
                db.SaveChanges();

                //bang gia chi tiet
                foreach (var _item in model.ListBangGia)
                {
                    // Each form row is given the new parent ID and its own creation stamp;
                    // DateTime.Now is read per row, so these times can differ slightly from
                    // model.NGAY_TAO.
                    _item.BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID;
                    _item.NGAY_TAO = DateTime.Now;
                    _item.NGUOI_TAO = userId;
                }

                // Mapping happens after the loop so the entities carry the parent ID and stamps
                // set above.
                var itemBangGiaGDDN = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_KGTDMN[]>(model.ListBangGia.ToArray());
                db.Set<D_DULIEU_BANGGIA_KGTDMN>().AddRange(itemBangGiaGDDN);

                //file
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    // The file content arrives as a string and is stored as its ASCII bytes; any
                    // character outside ASCII is encoded as '?'.
                    D_BANGGIA_FILE itemFile = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = ASCIIEncoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    db.Set<D_BANGGIA_FILE>().Add(itemFile);
                }

                //lich su CAP_NHAT
                HI_BANGGIA_QUYETDINH itemLSCN = new HI_BANGGIA_QUYETDINH()
                {
                    BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ? ("Thêm mới quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")) :
                            (model.LOAI_QUYET_DINH != 1 ? ("Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") +
                            " được thay thế bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : ""))
                             : ("Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS != null ? model.SO_QUYETDINH_TTBS : "") +
                            " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")))
                };

                // The history text above is chosen in three ways: isCapNhat 0 gives "Thêm mới";
                // otherwise LOAI_QUYET_DINH 1 gives "được bổ sung bởi" and any other value gives
                // "được thay thế bởi"; a null decision number becomes an empty string.
                db.Set<HI_BANGGIA_QUYETDINH>().Add(itemLSCN);

                //tao thong bao he thong
                try
                {
                    var _item = new C_THONGBAO_HETHONG();
                    _item.BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID;
                    _item.NGUOI_TAO = model.NGUOI_TAO;
                    _item.NGAY_TAO = model.NGAY_TAO;
                    // The validity parts are added only when HIEU_LUC_TU or HIEU_LUC_DEN has a
                    // value, and numbers are not zero-padded, so day 5 of month 3 reads "ngày 5
                    // tháng 3". NGAY_TAO.Value is safe here because it was set earlier in this
                    // method.
                    _item.NOI_DUNG = "Bảng " + _tendichvu + (model.HIEU_LUC_TU.HasValue ? (" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString()
                                                + " tháng " +  model.HIEU_LUC_TU.Value.Month.ToString()
                                                + " năm " +  model.HIEU_LUC_TU.Value.Year.ToString()) : "")
                                                + (model.HIEU_LUC_DEN.HasValue ? (" đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString()
                                                + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString()
                                                + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString()) : "")
                                                
                                                + " được ban hành "
                                                + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "")
                                                + " ngày " + model.NGAY_TAO.Value.Day.ToString()
                                                + " Tháng " + model.NGAY_TAO.Value.Month.ToString()
                                                + " năm " + model.NGAY_TAO.Value.Year.ToString();

                    db.Set<C_THONGBAO_HETHONG>().Add(_item);
                }
                catch (Exception ex)
                {
                    throw ex;
                }


                // This second save writes the price rows, file, history entry and announcement,
                // which until now were only added to the context.
                db.SaveChanges();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces an existing decision in place: AutoMapper copies the form onto the tracked
        /// entity loaded by id, so mapped fields overwrite the stored values.
        /// </summary>
        public void UpdateKhungThueDatMatNuoc(int id, BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO> model, int userId)
        {

            CSDLGIA2Entities db = _repository.GetDbContext<CSDLGIA2Entities>();
            var item = db.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();

            AutoMapper.Mapper.Map(model, item);
            _repository.Update(item);



            //Delete  D_DULIEU_BANGGIA_KGTDMN
            _repository.Delete<D_DULIEU_BANGGIA_KGTDMN>(x => x.BANGGIA_QUYETDINH_ID == id);


            //Tao D_DULIEU_BANGGIA_KGTDMN
            foreach (var _item in model.ListBangGia)
            {
                // The price rows are replaced as a whole: every stored row for this id is deleted
                // just above, and each form row is re-added under the same id, so a row left out
                // of the form is gone afterwards.
                _item.BANGGIA_QUYETDINH_ID = id;
                _item.NGAY_TAO = DateTime.Now;
                _item.NGUOI_TAO = userId;
            }

            var itemBangGiaKGTDMN = AutoMapper.Mapper.Map<D_DULIEU_BANGGIA_KGTDMN[]>(model.ListBangGia.ToArray());
            db.Set<D_DULIEU_BANGGIA_KGTDMN>().AddRange(itemBangGiaKGTDMN);

            // The stored file is reconciled by case: if one exists, a changed non-empty file
            // replaces it, an empty DATA_FILE deletes it, and an unchanged non-empty file leaves
            // it as is; if none exists, a non-empty DATA_FILE is added.
            if (db.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
            {
                if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    D_BANGGIA_FILE itemFile = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = ASCIIEncoding.ASCII.GetBytes(model.DATA_FILE)
                    };

                    db.Set<D_BANGGIA_FILE>().Add(itemFile);
                }

                // This check cannot overlap the replacement branch above, since one needs
                // DATA_FILE empty and the other needs it non-empty.
                if (string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                }
            }
            else if (!string.IsNullOrEmpty(model.DATA_FILE))
            {
                D_BANGGIA_FILE itemFile = new D_BANGGIA_FILE
                {
                    BANGGIA_QUYETDINH_ID = id,
                    TEN_FILE = model.TEN_FILE,
                    DATA_FILE = ASCIIEncoding.ASCII.GetBytes(model.DATA_FILE)
                };

                // New file rows use the existing id, since no new decision key is generated on
                // update.
                db.Set<D_BANGGIA_FILE>().Add(itemFile);
            }


            //tao lich su cap nhat
            HI_BANGGIA_QUYETDINH itemLSCN = new HI_BANGGIA_QUYETDINH()
            {
                BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = DateTime.Now,
                NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
            };

            db.Set<HI_BANGGIA_QUYETDINH>().Add(itemLSCN);
            // The service-type name feeds only the rebuilt announcement text below.
            string _tendichvu = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;

            // thong bao he thong
            _repository.Delete<C_THONGBAO_HETHONG>(x=>x.BANGGIA_QUYETDINH_ID== id);
            try
            {
                // Earlier announcements for this decision are deleted just before this, so only
                // the rebuilt one remains. Its creator and date come from the form model, which
                // Update does not set, so model.NGAY_TAO must carry a value or reading .Value
                // throws.
                var _item = new C_THONGBAO_HETHONG();
                _item.BANGGIA_QUYETDINH_ID = item.BANGGIA_QUYETDINH_ID;
                _item.NGUOI_TAO = model.NGUOI_TAO;
                _item.NGAY_TAO = model.NGAY_TAO;
                _item.NOI_DUNG = "Bảng " + _tendichvu + (model.HIEU_LUC_TU.HasValue ? (" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day.ToString()
                                                + " tháng " + model.HIEU_LUC_TU.Value.Month.ToString()
                                                + " năm " + model.HIEU_LUC_TU.Value.Year.ToString()) : "")
                                                + (model.HIEU_LUC_DEN.HasValue ? (" đến ngày " + model.HIEU_LUC_DEN.Value.Day.ToString()
                                                + " tháng " + model.HIEU_LUC_DEN.Value.Month.ToString()
                                                + " năm " + model.HIEU_LUC_DEN.Value.Year.ToString()) : "")

                                                + " được ban hành "
                                                + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "")
                                                + " ngày " + model.NGAY_TAO.Value.Day.ToString()
                                                + " Tháng " + model.NGAY_TAO.Value.Month.ToString()
                                                + " năm " + model.NGAY_TAO.Value.Year.ToString();

                db.Set<C_THONGBAO_HETHONG>().Add(_item);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // One save covers the mapped decision, new price rows, file changes, history entry and
            // announcement added to this context.
            db.SaveChanges();
        }
    }
}
