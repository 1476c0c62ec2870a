/*
 * Creates and updates a price-table decision together with its D_DULIEU_BANGGIA_TDMN rows, an
 * optional attached file, a history entry and a system notice, all through the CSDLGIA2Entities
 * context taken from the repository. Creation saves the decision first so its generated
 * BANGGIA_QUYETDINH_ID can be stamped onto every dependent record, then saves the rest in a second
 * SaveChanges. Update maps the form onto the stored decision, deletes and re-adds its data rows
 * and notices, keeps, replaces or removes the file according to FILE_CHANGED and DATA_FILE, and
 * commits with one final SaveChanges.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.ThueDatMatNuoc
{


    /// <summary>
    /// Generic service keyed by int over the TDMN price rows; the inherited _repository supplies
    /// the EF context and the Find, Update and Delete helpers used below.
    /// </summary>
    public class ServiceThueDatMatNuoc : GenericService<D_DULIEU_BANGGIA_TDMN, int>, IServiceThueDatMatNuoc
    {
        public ServiceThueDatMatNuoc(IRepository<int> repository) : base(repository) { }
        public void CreateThueDatMatNuoc(BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO> model, int userId)
        {
            try
            {
                model.NGAY_TAO = System.DateTime.Now;
                model.NGUOI_TAO = userId;
                // With isCapNhat equal to 1 the incoming decision ID is cleared, so the mapped
                // decision has no existing key and is added as a new row.
                if (model.isCapNhat == 1)
                {
                    model.BANGGIA_QUYETDINH_ID = 0;
                }
                CSDLGIA2Entities _db = _repository.GetDbContext<CSDLGIA2Entities>();
                #region Tao quyet dinh
                D_BANGGIA_QUYETDINH quyetdinh = AutoMapper.Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                // The service type found here supplies TRANG_THAI_CAU_HINH for the public flag and
                // TEN_LOAI_DICHVU for the notice text.
                C_LOAI_DICHVU loaiDichVu = this._repository.Find<C_LOAI_DICHVU>(new System.Linq.Expressions.Expression<Func<C_LOAI_DICHVU, bool>>[1] { x => x.ID == model.LOAI_DICH_VU });
                // Both values must be 1 to publish: configuration 1 with status 1 gives true,
                // while configuration 1 with status 0 gives false.
                if (loaiDichVu.TRANG_THAI_CAU_HINH == 1 && model.TRANG_THAI == 1)
                    quyetdinh.TRANG_THAI_CONG_KHAI = true;
                else
                    quyetdinh.TRANG_THAI_CONG_KHAI = false;


                _db.Set<D_BANGGIA_QUYETDINH>().Add(quyetdinh);
                // This first save makes the database assign BANGGIA_QUYETDINH_ID, which the data
                // rows, file, history and notice below all copy.
                _db.SaveChanges();

                #endregion
                #region tao du lieu bang gia
                foreach (ThueDatMatNuocDTO item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = System.DateTime.Now;
                    item.NGUOI_TAO = userId;
                }
                // Mapping happens after the loop so every entity carries the new decision ID and
                // creator; nothing here is saved until the final SaveChanges.
                D_DULIEU_BANGGIA_TDMN[] entityList = AutoMapper.Mapper.Map<ThueDatMatNuocDTO[], D_DULIEU_BANGGIA_TDMN[]>(model.ListBangGia.ToArray());
                _db.Set<D_DULIEU_BANGGIA_TDMN>().AddRange(entityList);
                #endregion


                #region save File

                // A file is stored only when DATA_FILE is non-empty; the string is kept as ASCII
                // bytes, so any non-ASCII character becomes a question mark.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {

                    D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    _db.Set<D_BANGGIA_FILE>().Add(file);
                }
                #endregion

                #region History
                // With isCapNhat 0 the text names only SO_QUYET_DINH; any other value uses the
                // update wording, which is the replaced form when LOAI_QUYET_DINH is not 1 and the
                // supplemented form when it is; null numbers become empty strings.
                HI_BANGGIA_QUYETDINH hiBangGia = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = model.isCapNhat == 0 ? "Thêm mới quyết định " + (model.SO_QUYET_DINH == null ? "" : model.SO_QUYET_DINH) : model.LOAI_QUYET_DINH != 1 ? "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS == null ? "" : model.SO_QUYETDINH_TTBS) + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH == null ? "" : model.SO_QUYET_DINH) : "Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS == null ? "" : model.SO_QUYETDINH_TTBS) + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH == null ? "" : model.SO_QUYET_DINH),
                };
                _db.Set<HI_BANGGIA_QUYETDINH>().Add(hiBangGia);
                #endregion
                #region ThongBao
                try
                {

                    // Each validity date is appended only when it has a value; NGAY_TAO.Value is
                    // safe to read because it was set at the top of the method.
                    C_THONGBAO_HETHONG thongbao = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaiDichVu.TEN_LOAI_DICHVU + (!model.HIEU_LUC_TU.HasValue ? "" : (" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year)) + (!model.HIEU_LUC_DEN.HasValue ? "" : (" đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year)) + " được ban hành " + (model.SO_QUYET_DINH != null ? ("kèm theo Quyết định " + model.SO_QUYET_DINH) : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };
                    _db.Set<C_THONGBAO_HETHONG>().Add(thongbao);
                }
                catch (Exception e) { throw e; }
                #endregion

                // Commits the data rows, file, history and notice together.
                _db.SaveChanges();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        public void UpdateThueDatMatNuoc(int id, BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO> model, int userId)
        {
            CSDLGIA2Entities _db = _repository.GetDbContext<CSDLGIA2Entities>();
            // The tracked decision receives the form values in place, so the later update acts on
            // the same instance.
            D_BANGGIA_QUYETDINH quyetdinh = _db.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
            AutoMapper.Mapper.Map(model, quyetdinh);
            C_LOAI_DICHVU loaiDichVu = this._repository.Find<C_LOAI_DICHVU>(new System.Linq.Expressions.Expression<Func<C_LOAI_DICHVU, bool>>[1] { x => x.ID == model.LOAI_DICH_VU });
            if (loaiDichVu.TRANG_THAI_CAU_HINH == 1 && model.TRANG_THAI == 1)
                quyetdinh.TRANG_THAI_CONG_KHAI = true;
            else
                quyetdinh.TRANG_THAI_CONG_KHAI = false;
            _repository.Update<D_BANGGIA_QUYETDINH>(quyetdinh);


            // Every existing row of this decision is removed and the form's list is added back in
            // full, so rows missing from the form disappear.
            _repository.Delete<D_DULIEU_BANGGIA_TDMN>(x => x.BANGGIA_QUYETDINH_ID == id);
            foreach (ThueDatMatNuocDTO item in model.ListBangGia)
            {
                item.BANGGIA_QUYETDINH_ID = id;
                item.NGAY_TAO = System.DateTime.Now;
                item.NGUOI_TAO = userId;

                if (!item.DULIEU_BANGGIA_ID.HasValue)
                {

                    // Max ignores nulls and sees IDs assigned earlier in the loop: for IDs 4,
                    // null, 7, null the first null gets 8 and the second gets 9.
                    item.DULIEU_BANGGIA_ID = model.ListBangGia.Max(x => x.DULIEU_BANGGIA_ID) + 1;
                }
            }
            D_DULIEU_BANGGIA_TDMN[] entityList = AutoMapper.Mapper.Map<ThueDatMatNuocDTO[], D_DULIEU_BANGGIA_TDMN[]>(model.ListBangGia.ToArray());
            _db.Set<D_DULIEU_BANGGIA_TDMN>().AddRange(entityList);

            // An existing file is replaced only when FILE_CHANGED is true and new data is present,
            // and deleted when DATA_FILE is empty; otherwise it is left as it is.
            if (_db.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
            {

                if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    _db.Set<D_BANGGIA_FILE>().Add(file);
                }
                if (string.IsNullOrEmpty(model.DATA_FILE))
                {
                    _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                }
            }
            else
            {
                // No stored file yet, so one is added only if the form carries data.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    D_BANGGIA_FILE file = new D_BANGGIA_FILE()
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    _db.Set<D_BANGGIA_FILE>().Add(file);
                }


            }




            // The history time is the current time, not the form's NGAY_TAO as in creation.
            HI_BANGGIA_QUYETDINH hiBangGia = new HI_BANGGIA_QUYETDINH
            {
                BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = DateTime.Now,
                NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH == null ? "" : model.SO_QUYET_DINH),
            };
            _db.Set<HI_BANGGIA_QUYETDINH>().Add(hiBangGia);
            // Old notices for the decision are removed so only the notice built below remains.
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            #region ThongBao
            try
            {

                C_THONGBAO_HETHONG thongbao = new C_THONGBAO_HETHONG
                {
                    BANGGIA_QUYETDINH_ID = quyetdinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_TAO = model.NGUOI_TAO,
                    NGAY_TAO = model.NGAY_TAO,
                    NOI_DUNG = "Bảng " + loaiDichVu.TEN_LOAI_DICHVU + (!model.HIEU_LUC_TU.HasValue ? "" : (" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year)) + (!model.HIEU_LUC_DEN.HasValue ? "" : (" đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year)) + " được ban hành " + (model.SO_QUYET_DINH != null ? ("kèm theo Quyết định " + model.SO_QUYET_DINH) : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                };
                _db.Set<C_THONGBAO_HETHONG>().Add(thongbao);
            }
            catch (Exception e) { throw e; }
            #endregion
            // Commits the added rows, file, history and notice in one save.
            _db.SaveChanges();

        }





    }
}
