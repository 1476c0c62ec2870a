using System;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Has [DataMember] tags without [DataContract]. Contract serializers therefore include every
    /// public read/write property, regardless of the tags.
    /// </summary>
    public class ThamDinhGiaTraCuuDTO
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int ID
        {
            // ID and Id are two separate properties, since C# is case-sensitive. Each is
            // serialized under its own name, and setting one leaves the other unchanged.
            get;
            set;
        }
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int Id
        {
            // Independent of ID above. Code reading this DTO must pick the one its source fills.
            get;
            set;
        }
        /// <summary>
        /// ID bảng thẩm định giá bảng dữ liệu giá
        /// </summary>
        [DataMember]
        public int DULIEU_BANGGIA_ID
        {
            // Non-nullable, so 0 when unset.
            get;
            set;
        }
        /// <summary>
        /// id quyết định
        /// </summary>
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Tên tài sản
        /// </summary>
        [DataMember]
        public string TEN_TAI_SAN
        {
            get;
            set;
        }
        /// <summary>
        /// Loại tài sản
        /// </summary>
        [DataMember]
        public string TEN_LOAI_TAI_SAN
        {
            get;
            set;
        }
        /// <summary>
        /// Đặc điểm pháp lý
        /// </summary>
        [DataMember]
        public string DACDIEM_PHAPLY
        {
            get;
            set;
        }
        /// <summary>
        /// Đặc điểm kỹ thuật
        /// </summary>
        [DataMember]
        public string DACDIEM_KTKT
        {
            get;
            set;
        }
        /// <summary>
        /// Địa điểm thẩm định
        /// </summary>
        [DataMember]
        public string DIADIEM_THAMDINH
        {
            get;
            set;
        }
        /// <summary>
        /// Phương pháp thẩm định
        /// </summary>
        [DataMember]
        public int? PHUONGPHAP_THAMDINH_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Mục đích tâm định
        /// </summary>
        [DataMember]
        public string MUCDICH_THAMDINH
        {
            get;
            set;
        }
        /// <summary>
        /// Bộ ngành đơn vị yêu cầu
        /// </summary>
        [DataMember]
        public int? DONVI_YEUCAU
        {
            // DONVI_YEUCAU holds the id. TEN_DONVI_YEUCAU further down carries the display name,
            // and the two are not kept in sync here.
            get;
            set;
        }
        /// <summary>
        /// Giá trị thẩm định
        /// </summary>
        [DataMember]
        public decimal? GIA_TRI
        {
            get;
            set;
        }
        /// <summary>
        /// Thời han
        /// </summary>
        [DataMember]
        public decimal? THOI_HAN
        {
            // THOI_HAN is decimal? here, while BangGiaQuyetDinhTDGDTO holds its term as int?.
            // THOI_HAN_TEXT carries a separate text form.
            get;
            set;
        }
        /// <summary>
        /// ID bảng ngân hàng thẩm định giá
        /// </summary>
        [DataMember]
        public int? BANGGIA_QUYETDINH_TDG_ID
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
        /// Người tạo
        /// </summary>
        [DataMember]
        public int? NGUOI_TAO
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
        /// DOANHNGHIEP_THAMDINH
        /// </summary>
        [DataMember]
        public int? DOANHNGHIEP_THAMDINH
        {
            get;
            set;
        }
        /// <summary>
        /// THOIDIEM_THAMDINH
        /// </summary>
        [DataMember]
        public DateTime? THOIDIEM_THAMDINH
        {
            get;
            set;
        }
        /// <summary>
        /// PHUONGPHAP_THAMDINH
        /// </summary>
        [DataMember]
        public string PHUONGPHAP_THAMDINH
        {
            get;
            set;
        }
        /// <summary>
        /// TEN_DONVI_YEUCAU
        /// </summary>
        [DataMember]
        public string TEN_DONVI_YEUCAU
        {
            get;
            set;
        }
        /// <summary>
        /// THOI_HAN_TEXT
        /// </summary>
        [DataMember]
        public string THOI_HAN_TEXT
        {
            get;
            set;
        }
        /// <summary>
        /// TRANG_THAI_QD
        /// </summary>
        [DataMember]
        public int? TRANG_THAI_QD
        {
            // TRANG_THAI_QD and TRANG_THAI_TD are separate nullable statuses, one for the decision
            // and one for the appraisal.
            get;
            set;
        }
        /// <summary>
        /// TRANG_THAI_TD
        /// </summary>
        [DataMember]
        public int? TRANG_THAI_TD
        {
            get;
            set;
        }
        /// <summary>
        /// DON_VI_ID
        /// </summary>
        [DataMember]
        public int? DON_VI_ID
        {
            get;
            set;
        }
        /// <summary>
        /// MA_TINH
        /// </summary>
        [DataMember]
        public string MA_TINH
        {
            get;
            set;
        }
        /// <summary>
        /// MA_HUYEN
        /// </summary>
        [DataMember]
        public string MA_HUYEN
        {
            get;
            set;
        }
        /// <summary>
        /// MA_XA
        /// </summary>
        [DataMember]
        public string MA_XA
        {
            get;
            set;
        }

        /// <summary>
        /// Quận huyện
        /// </summary>
        [DataMember]
        public string QUAN_HUYEN
        {
            get;
            set;
        }
        /// <summary>
        /// Xã phường
        /// </summary>
        [DataMember]
        public string XA_PHUONG
        {
            get;
            set;
        }
        /// <summary>
        /// DON_GIA, DON_GIA_TD, THANH_TIEN_TD and THANH_TIEN are stored as supplied. Nothing here
        /// multiplies by SO_LUONG.
        /// </summary>
        [DataMember]
        public decimal? DON_GIA { get; set; }
        [DataMember]
        public decimal? DON_GIA_TD { get; set; }
        [DataMember]
        public decimal? THANH_TIEN_TD { get; set; }
        /// <summary>
        /// Quận huyện
        /// </summary>
        [DataMember]
        public string TEN_QUAN_HUYEN
        {
            get;
            set;
        }
        /// <summary>
        /// Xã phường
        /// </summary>
        [DataMember]
        public string TEN_XA_PHUONG
        {
            get;
            set;
        }
        [DataMember]
        public string XUAT_XU { get; set; }
        [DataMember]
        public string DON_VI_TINH { get; set; }
        [DataMember]
        public int? SO_LUONG { get; set; }
        [DataMember]
        public decimal? THANH_TIEN { get; set; }
        [DataMember]
        public string DIA_CHI { get; set; }
        /// <summary>
        /// DON_VI_TD is a separate member from DON_VI_ID above. Neither is derived from the other.
        /// </summary>
        [DataMember]
        public int? DON_VI_TD { set; get; }
        /// <summary>
        /// MUC_DICH_TD
        /// </summary>
        [DataMember]
        public string MUC_DICH_TD { get; set; }
        /// <summary>
        /// SO_TIEN_CHENH_LECH
        /// </summary>
        [DataMember]
        public decimal? SO_TIEN_CHENH_LECH { get; set; }

        [DataMember]
        public string MA_LINHVUC_CHUYENNGANH { set; get; }
    }
}
