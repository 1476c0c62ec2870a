/*
 * Saves a price decision table for one service kind, along with its price rows, an optional
 * attached file, a history entry and a system notice. Create maps the form onto a new decision
 * header and saves once, so that the header's id can be copied onto every dependent row before a
 * second save. Update copies the form onto the existing header and adds a history entry. It also
 * reconciles the attached file and rebuilds the price rows and the notice for that id, then saves
 * once. Both methods look up the service-kind name by the form's LOAI_DICH_VU to build the notice
 * text.
 */
namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    using AutoMapper;
    using ZALVATIA.CSDLGIA.Data.Context;
    using ZALVATIA.CSDLGIA.Data.Dto;
    using ZALVATIA.Utils.Repository;
    using ZALVATIA.Utils.Service.Implementation;
    using System;
    using System.Data.Entity;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The base service is typed on the price-row entity with an int key. The methods also write
    /// header, file, history and notice entities through the context obtained from the same
    /// repository.
    /// </summary>
    public class DichVuCongIchService : GenericService<D_DULIEU_BANGGIA_SPDV, int>, IDichVuCongIchService
    {
        public DichVuCongIchService(IRepository<int> repository)
            : base(repository)
        {
        }

        public void CreateDichVuCongIch(int userId, BangGiaQuyetDinhFormDTO<DichVuCongIchDTO> dichVuCongIchData)
        {
            try
            {
                var context = this._repository.GetDbContext<CSDLGIA2Entities>();
                dichVuCongIchData.NGAY_TAO = DateTime.Now;
                dichVuCongIchData.NGUOI_TAO = userId;
                // The kind code is fixed before the name lookup on the next line, so the notice
                // always names this kind whatever the form sent.
                dichVuCongIchData.LOAI_DICH_VU = "DVCI";
                var loaidichvuName = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == dichVuCongIchData.LOAI_DICH_VU).TEN_LOAI_DICHVU;
                // Clearing the id makes the mapped header a new row rather than reusing the id of
                // the decision being updated. Only the value 1 does this, while the history text
                // below treats any non-zero isCapNhat as an update.
                if(dichVuCongIchData.isCapNhat == 1)
                {
                    dichVuCongIchData.BANGGIA_QUYETDINH_ID = 0;
                }
                var banggia = Mapper.Map<D_BANGGIA_QUYETDINH>(dichVuCongIchData);
                context.Set<D_BANGGIA_QUYETDINH>().Add(banggia);
                // This first save is needed because the price rows, file, history and notice all
                // read banggia.BANGGIA_QUYETDINH_ID after it.
                context.SaveChanges();

                // Each price row is linked to the new header and stamped with the current time and
                // the calling user before mapping, so the form's own values for these fields are
                // overwritten.
                foreach (var data in dichVuCongIchData.ListBangGia)
                {
                    data.BANGGIA_QUYETDINH_ID = banggia.BANGGIA_QUYETDINH_ID;
                    data.NGAY_TAO = DateTime.Now;
                    data.NGUOI_TAO = userId;
                }
                var dichVuCongIchList = Mapper.Map<DichVuCongIchDTO[], D_DULIEU_BANGGIA_SPDV[]>(dichVuCongIchData.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_SPDV>().AddRange(dichVuCongIchList);                

                // A file row is added only when DATA_FILE is non-empty. The string is stored as
                // ASCII bytes, one byte per character.
                if (!string.IsNullOrEmpty(dichVuCongIchData.DATA_FILE))
                {
                    var fileObj = new D_BANGGIA_FILE
                    {
                        BANGGIA_QUYETDINH_ID = banggia.BANGGIA_QUYETDINH_ID,
                        TEN_FILE = dichVuCongIchData.TEN_FILE,
                        DATA_FILE = ASCIIEncoding.ASCII.GetBytes(dichVuCongIchData.DATA_FILE)
                    };
                    context.Set<D_BANGGIA_FILE>().Add(fileObj);
                }

                // The nested conditional picks the text. isCapNhat 0 gives "Thêm mới quyết định "
                // plus the decision number. A non-zero value with LOAI_QUYET_DINH 1 gives the
                // "được bổ sung" wording, and any other LOAI_QUYET_DINH gives "được thay thế". For
                // example, with TTBS "12", number "34" and LOAI_QUYET_DINH 2, the text is "Cập
                // nhật giá cho quyết định 12 được thay thế bởi quyết định 34". A null number adds
                // nothing.
                var banggiaQuyetDinhHistory = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = banggia.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = dichVuCongIchData.NGUOI_TAO,
                    NGAY_CAP_NHAT = dichVuCongIchData.NGAY_TAO,
                    NOI_DUNG = dichVuCongIchData.isCapNhat != 0 ? dichVuCongIchData.LOAI_QUYET_DINH == 1 ? "Cập nhật giá cho quyết định " + (dichVuCongIchData.SO_QUYETDINH_TTBS != null ? dichVuCongIchData.SO_QUYETDINH_TTBS : "") + " được bổ sung bởi quyết định " + (dichVuCongIchData.SO_QUYET_DINH != null ? dichVuCongIchData.SO_QUYET_DINH : "") : "Cập nhật giá cho quyết định " + (dichVuCongIchData.SO_QUYETDINH_TTBS != null ? dichVuCongIchData.SO_QUYETDINH_TTBS : "") + " được thay thế bởi quyết định " + (dichVuCongIchData.SO_QUYET_DINH != null ? dichVuCongIchData.SO_QUYET_DINH : "") : "Thêm mới quyết định " + (dichVuCongIchData.SO_QUYET_DINH != null ? dichVuCongIchData.SO_QUYET_DINH : ""),
                  
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(banggiaQuyetDinhHistory);

                //Tạo mới dòng change tới bảng C_THONGBAO_HETHONG
                try
                {
                    // The notice text joins the kind name with the optional from and to dates and
                    // the optional decision number, then ends with the creation date. Day and
                    // month are written as plain numbers, so day 5 becomes "5", not "05". A
                    // missing HIEU_LUC_TU or HIEU_LUC_DEN drops that clause entirely.
                    var thongBaoHeThong = new C_THONGBAO_HETHONG
                     {
                        BANGGIA_QUYETDINH_ID = banggia.BANGGIA_QUYETDINH_ID, //Id của Bảng giá quyết định được tạo mới
                        NGUOI_TAO = userId, //Id người tạo
                        NGAY_TAO = dichVuCongIchData.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaidichvuName + (dichVuCongIchData.HIEU_LUC_TU.HasValue ? (" áp dụng từ ngày " + dichVuCongIchData.HIEU_LUC_TU.Value.Day + " tháng " + dichVuCongIchData.HIEU_LUC_TU.Value.Month + " năm " + dichVuCongIchData.HIEU_LUC_TU.Value.Year) : "") + (dichVuCongIchData.HIEU_LUC_DEN.HasValue ? (" đến ngày " + dichVuCongIchData.HIEU_LUC_DEN.Value.Day + " tháng " + dichVuCongIchData.HIEU_LUC_DEN.Value.Month + " năm " + dichVuCongIchData.HIEU_LUC_DEN.Value.Year) : "") + " được ban hành " + (dichVuCongIchData.SO_QUYET_DINH != null ? "kèm theo Quyết định " + dichVuCongIchData.SO_QUYET_DINH : "") + " ngày " + dichVuCongIchData.NGAY_TAO.Value.Day + " Tháng " + dichVuCongIchData.NGAY_TAO.Value.Month + " năm " + dichVuCongIchData.NGAY_TAO.Value.Year
                    };

                    context.Set<C_THONGBAO_HETHONG>().Add(thongBaoHeThong);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
               

                // The second save commits the price rows, the file, the history entry and the
                // notice together.
                context.SaveChanges();
               

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The id selects the header to overwrite. The model's price rows replace all existing rows
        /// for that id, and userId is recorded as the updater.
        /// </summary>
        public void UpdateDichVuCongIch(int id, BangGiaQuyetDinhFormDTO<DichVuCongIchDTO> model, int userId)
        {
            try
            {
                var context = this._repository.GetDbContext<CSDLGIA2Entities>();
                var banggia = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).FirstOrDefault();
                // AutoMapper copies the form's values onto the loaded header instance instead of
                // creating a new one.
                Mapper.Map(model, banggia);
                this._repository.Update(banggia);

                // When a file already exists, it is replaced only if FILE_CHANGED is true and new
                // data is present. It is kept if FILE_CHANGED is not true and data is present.
                // With no existing file, one is added when data is present.
                if (context.D_BANGGIA_FILE.Where(x => x.BANGGIA_QUYETDINH_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                        var fileObj = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = ASCIIEncoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        context.Set<D_BANGGIA_FILE>().Add(fileObj);
                    }
                    // Empty data removes the stored file even when FILE_CHANGED is false.
                    if (string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        this._repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(model.DATA_FILE))
                    {
                        var fileObj = new D_BANGGIA_FILE
                        {
                            BANGGIA_QUYETDINH_ID = id,
                            TEN_FILE = model.TEN_FILE,
                            DATA_FILE = ASCIIEncoding.ASCII.GetBytes(model.DATA_FILE)
                        };
                        context.Set<D_BANGGIA_FILE>().Add(fileObj);
                    }
                }



                // Price rows are not merged. Every row for the id is deleted and the model's list
                // is inserted in its place, so each row gets a new NGAY_TAO and NGUOI_TAO.
                this._repository.Delete<D_DULIEU_BANGGIA_SPDV>(x => x.BANGGIA_QUYETDINH_ID == id);

                foreach (var data in model.ListBangGia)
                {
                    data.BANGGIA_QUYETDINH_ID = id;
                    data.NGAY_TAO = DateTime.Now;
                    data.NGUOI_TAO = userId;
                }
                var listBangGiaDV = Mapper.Map<DichVuCongIchDTO[], D_DULIEU_BANGGIA_SPDV[]>(model.ListBangGia.ToArray());
                context.Set<D_DULIEU_BANGGIA_SPDV>().AddRange(listBangGiaDV);
               
                //Insert thêm 1 bản ghi vào HI_BANGGIA_QUYETDINH
                var banggiaQuyetDinhHistory = new HI_BANGGIA_QUYETDINH
                {
                    BANGGIA_QUYETDINH_ID = banggia.BANGGIA_QUYETDINH_ID,
                    NGUOI_CAP_NHAT = userId, //Id người cập nhật
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Cập nhật quyết định " + (model.SO_QUYET_DINH != null ? model.SO_QUYET_DINH : "")
                };
                context.Set<HI_BANGGIA_QUYETDINH>().Add(banggiaQuyetDinhHistory);
                // The kind name comes from the model's LOAI_DICH_VU, unlike Create, which forces a
                // fixed code first.
                var loaidichvuName = this._repository.Find<C_LOAI_DICHVU>(x => x.ID == model.LOAI_DICH_VU).TEN_LOAI_DICHVU;

                //Update dòng change tới bảng C_THONGBAO_HETHONG
                this._repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
                try
                {
                    
                    // The notice is rebuilt from the model's NGUOI_TAO and NGAY_TAO rather than
                    // from userId and the current time, so it keeps the original creator and
                    // creation date. NGAY_TAO must have a value, or .Value throws.
                    var thongBaoHeThong = new C_THONGBAO_HETHONG
                    {
                        BANGGIA_QUYETDINH_ID = banggia.BANGGIA_QUYETDINH_ID, //Id của Bảng giá quyết định
                        NGUOI_TAO = model.NGUOI_TAO, //Id người tạo
                        NGAY_TAO = model.NGAY_TAO,
                        NOI_DUNG = "Bảng " + loaidichvuName + (model.HIEU_LUC_TU.HasValue ? (" áp dụng từ ngày " + model.HIEU_LUC_TU.Value.Day + " tháng " + model.HIEU_LUC_TU.Value.Month + " năm " + model.HIEU_LUC_TU.Value.Year) : "") + (model.HIEU_LUC_DEN.HasValue ? (" đến ngày " + model.HIEU_LUC_DEN.Value.Day + " tháng " + model.HIEU_LUC_DEN.Value.Month + " năm " + model.HIEU_LUC_DEN.Value.Year) : "") + " được ban hành " + (model.SO_QUYET_DINH != null ? "kèm theo Quyết định " + model.SO_QUYET_DINH : "") + " ngày " + model.NGAY_TAO.Value.Day + " Tháng " + model.NGAY_TAO.Value.Month + " năm " + model.NGAY_TAO.Value.Year
                    };

                    context.Set<C_THONGBAO_HETHONG>().Add(thongBaoHeThong);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

               
                // A single save commits the header changes, the file changes, the replacement
                // rows, the history entry and the new notice.
                context.SaveChanges();
               

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        public void GetAllDichVuCongIch()
        {

        }

        public void DeleteDichVuCongIch()
        {

        }
    }
}
