using System;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Marked with both attributes. DataContractSerializer and DataContractJsonSerializer carry
    /// only members tagged [DataMember]. [Serializable] lets formatters that require it copy every
    /// field.
    /// </summary>
    [DataContract]
    [Serializable]
    public class HHDVBinhOnGiaDTO
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int Id
        {
            // Key of this row. It is a non-nullable int, so a new, unsaved entry carries 0 rather
            // than null.
            get;
            set;
        }
        /// <summary>
        /// ID Bảng dữ liệu
        /// </summary>
        [DataMember]
        public int DULIEU_BANGGIA_ID
        {
            // Non-nullable, so it is 0 when unset. Callers cannot tell "not set" from "0" by this
            // field alone.
            get;
            set;
        }
        /// <summary>
        /// ID bảng Quyết định bình ổn giá
        /// </summary>
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID
        {
            // Nullable: an entry may exist with no decision attached. Compare against null, not 0.
            get;
            set;
        }
        /// <summary>
        /// Nguồn thông tin
        /// </summary>
        [DataMember]
        public int? NGUON_THONG_TIN_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Hàng hóa
        /// </summary>
        [DataMember]
        public int? HANG_HOA_ID
        {
            get;
            set;
        }
        /// <summary>
        /// trạng thái
        /// </summary>
        [DataMember]
        public int? TRANG_THAI
        {
            get;
            set;
        }
        /// <summary>
        /// ID đơn vị
        /// </summary>
        [DataMember]
        public int? DON_VI_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Quy cách - Chất lượng
        /// </summary>
        [DataMember]
        public string QUYCACH_CHATLUONG
        {
            get;
            set;
        }
        /// <summary>
        /// ID đơn vị tính
        /// </summary>
        [DataMember]
        public int? DON_VI_TINH_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Giá hiện hành
        /// </summary>
        [DataMember]
        public decimal? GIA_HIEN_HANH
        {
            // GIA_HIEN_HANH, GIA_MOI, GIA_TANG_GIAM and TY_LE_TANG_GIAM are each stored as given.
            // No code here derives one from another, so a caller must keep them consistent.
            get;
            set;
        }
        /// <summary>
        /// Giá mới
        /// </summary>
        [DataMember]
        public decimal? GIA_MOI
        {
            get;
            set;
        }
        /// <summary>
        /// Giá tăng giảm
        /// </summary>
        [DataMember]
        public decimal? GIA_TANG_GIAM
        {
            get;
            set;
        }
        /// <summary>
        /// Tỷ lệ tăng giảm
        /// </summary>
        [DataMember]
        public decimal? TY_LE_TANG_GIAM
        {
            get;
            set;
        }
        /// <summary>
        /// Mã địa bàn
        /// </summary>
        [DataMember]
        public string MA_DIA_BAN
        {
            get;
            set;
        }
        /// <summary>
        /// Ngày tạo
        /// </summary>
        [DataMember]
        public DateTime? NGAY_TAO
        {
            get;
            set;
        }
        /// <summary>
        /// Người tạo
        /// </summary>
        [DataMember]
        public int? NGUOI_TAO
        {
            get;
            set;
        }

        /// <summary>
        /// The members from here on carry lookup names, area codes and result flags alongside the
        /// stored columns.
        /// </summary>
        [DataMember]
        public string LOAI_DICH_VU { set; get; }
        [DataMember]
        public string LOAI_HANGHOA_ID { set; get; }
        [DataMember]
        public string TEN_DOANH_NGHIEP { set; get; }
        [DataMember]
        public string TEN_HANG_HOA { set; get; }
        [DataMember]
        public string TEN_DON_VI_TINH { set; get; }
        [DataMember]
        public string MA_TINH { set; get; }
        [DataMember]
        public string MA_HUYEN { set; get; }
        [DataMember]
        public string MA_XA { set; get; }
        [DataMember]
        public int? DOANH_NGHIEP_ID { set; get; }
        /// <summary>
        /// Has no [DataMember], so the contract serializers leave it out. It holds its value only
        /// inside the process that set it.
        /// </summary>
        public int countTrungBinh { set; get; }
        /// <summary>
        /// isError and message travel with the row so a per-item outcome can be returned with the
        /// data itself.
        /// </summary>
        [DataMember]
        public bool isError { get; set; }
        [DataMember]
        public string message { get; set; }

        /// <summary>
        /// AP_DUNG_TU and AP_DUNG_DEN are both nullable. An open range on either side is
        /// representable, and nothing here checks their order.
        /// </summary>
        [DataMember]
        public DateTime? AP_DUNG_TU { set; get; }
        [DataMember]
        public DateTime? AP_DUNG_DEN { set; get; }
        [DataMember]
        public string MA_LOAI_HANGHOA { set; get; }
        [DataMember]
        public string SO_QUYET_DINH { set; get; }
    }


}
