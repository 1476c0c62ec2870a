/*
 * Saves price-board decisions of the service type "HHDVCSDLGIA" with their price rows, an optional
 * attached file, a history entry and a system notice, all through one Entity Framework context
 * taken from the repository. Creating saves the decision header first so that its generated key
 * can be stamped onto the dependent rows, and then saves those rows in a second SaveChanges.
 * Updating maps the form onto the stored decision and replaces its price rows and notice by
 * deleting and re-adding them. It also adds, keeps or removes the file depending on the file data
 * sent, and appends a history entry before one final save.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public class ServiceHHDVCSDLGIA : GenericService<D_DULIEU_BANGGIA_HHDVKHAC, int>, IServiceHHDVCSDLGIA
    {
        /// <summary>
        /// The repository passed to the base class is the _repository that both methods use to
        /// reach the context and to delete rows.
        /// </summary>
        public ServiceHHDVCSDLGIA(IRepository<int> repository) : base(repository) { }

        public async Task CreateHHDVCSDLGIA(BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model, int userId)
        {
            try
            {
                // Stamps the creation time, the creator and the fixed service type on the form
                // before mapping, so the new header row carries them.
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                model.LOAI_DICH_VU = "HHDVCSDLGIA";
                // Looks up the display name of the service type for the notice text; the lookup
                // result is dereferenced directly, so that type row must exist.
                var tenLoaiBangGia = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                // When isCapNhat is 1, the form was filled from an existing decision. Zeroing the
                // ID makes the mapped header insert as a new row instead of reusing the old key.
                if (model.isCapNhat == 1)
                {
                    model.BANGGIA_QUYETDINH_ID = 0;
                }
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var quyetDinh = Mapper.Map<D_BANGGIA_QUYETDINH>(model);
                context.Set<D_BANGGIA_QUYETDINH>().Add(quyetDinh);
                // This first save lets the database assign BANGGIA_QUYETDINH_ID, which the price
                // rows, file, history entry and notice below all reference.
                context.SaveChanges();

                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                    item.LOAI_DICH_VU = "HHDVCSDLGIA";
                }
                // An empty ListBangGia maps to an empty array, so no price rows are added.
                var banggia = Mapper.Map<D_DULIEU_BANGGIA_HHDVKHAC[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_HHDVKHAC>().AddRange(banggia);

                // A file row is stored only when file data was sent; the string is kept as its
                // ASCII bytes.
                if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var file = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(file);
                }
                // History text: isCapNhat 0 gives "Thêm mới quyết định" plus the number.
                // Otherwise, LOAI_QUYET_DINH 1 reads as supplemented and any other value as
                // replaced. For example, isCapNhat 1, LOAI_QUYET_DINH 2, SO_QUYETDINH_TTBS "12"
                // and SO_QUYET_DINH "34" give "Cập nhật giá cho quyết định 12 được thay thế bởi
                // quyết định 34".
                var qd = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = (model.isCapNhat == 0 ? "Thêm mới quyết định " + (model.SO_QUYET_DINH ?? "") :
                    (model.LOAI_QUYET_DINH == 1 ? ("Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS ?? "") + " được bổ sung bởi quyết định " + (model.SO_QUYET_DINH ?? "")) :
                    ("Cập nhật giá cho quyết định " + (model.SO_QUYETDINH_TTBS ?? "") + " được thay thế bởi quyết định " + (model.SO_QUYET_DINH ?? ""))))
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(qd);
                try
                {
                    // The notice adds the validity start and end phrases only when those dates are
                    // set, and takes the issue date from the NGAY_TAO stamped above.
                    C_THONGBAO_HETHONG tb = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + tenLoaiBangGia + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") + (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") +
                        " được ban hành " + (model.SO_QUYET_DINH != null ? ("kèm theo Quyết định " + model.SO_QUYET_DINH) : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tb);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // The second save writes the price rows, the file, the history entry and the
                // notice together.
                context.SaveChanges();



            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        public void UpdateHHDVCSDLGIA(int id, BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO> model, int userId)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                // Loads the tracked decision row; its key is reused below for the history entry
                // and the notice.
                var quyetDinh = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                // Copies the form's values onto the loaded entity, and Update then marks it for
                // saving.
                Mapper.Map(model, quyetDinh);
                _repository.Update(quyetDinh);

                // With a stored file: new data flagged FILE_CHANGED replaces it, empty data
                // deletes it, and unflagged data leaves it as is. With no stored file, any sent
                // data is added.
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        var file = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        context.Set<D_BANGGIA_FILE>().Add(file);
                    }
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }

                }
                else if (!string.IsNullOrEmpty(model.DATA_FILE))
                {
                    var file = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = id,
                        TEN_FILE = model.TEN_FILE,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(file);
                }

                // Price rows are replaced wholesale: all rows of the decision are deleted and the
                // form's list is re-added with the decision id, the current time and the editor.
                _repository.Delete<D_DULIEU_BANGGIA_HHDVKHAC>(x => x.BANGGIA_QUYETDINH_ID == id);
                foreach (var item in model.ListBangGia)
                {
                    item.BANGGIA_QUYETDINH_ID = id;
                    item.NGAY_TAO = DateTime.Now;
                    item.NGUOI_TAO = userId;
                }
                var banggia = Mapper.Map<D_DULIEU_BANGGIA_HHDVKHAC[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_HHDVKHAC>().AddRange(banggia);

                //tạo lịch sử quyết định
                var ngayCapNhat = DateTime.Now;
                // Each edit appends a history row rather than changing earlier ones, so the
                // decision keeps a trail of edits.
                var qd = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = ngayCapNhat,
                    NOI_DUNG = "Chỉnh sửa quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(qd);

                // The type name comes from the LOAI_DICH_VU sent in the form, which this method
                // does not overwrite.
                var tenLoaiBangGia = _repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                //tạo thông báo
                _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                // The issue date in the notice falls back to the edit time when the form carries
                // no NGAY_TAO.
                DateTime ngayThongBao = model.NGAY_TAO ?? ngayCapNhat;
                try
                {
                    C_THONGBAO_HETHONG tb = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinh.BANGGIA_QUYETDINH_ID,
                        NGUOI_TAO = model.NGUOI_TAO,
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + tenLoaiBangGia + (model.HIEU_LUC_TU != null ? " áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year : "") +
                        (model.HIEU_LUC_DEN != null ? " đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year : "") +
                        " được ban hành " + (model.SO_QUYET_DINH != null ? ("kèm theo Quyết định " + model.SO_QUYET_DINH) : "") + " ngày " + ngayThongBao.Day + " Tháng " + ngayThongBao.Month + " năm " + ngayThongBao.Year
                    };
                    context.Set<C_THONGBAO_HETHONG>().Add(tb);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // One save writes the updated header, the file changes, the new price rows, the
                // history entry and the notice.
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
