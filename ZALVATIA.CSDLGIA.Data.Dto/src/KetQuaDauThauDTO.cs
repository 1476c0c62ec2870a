using System;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Carries no serialization attributes. Contract serializers take all public read/write
    /// properties. Formatters that require [Serializable] will reject it.
    /// </summary>
    public class KetQuaDauThauDTO
    {

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            // Non-nullable; 0 when the row is new.
            set;
            get;
        }
        /// <summary>
        /// ID bảng ngân hàng thông tin mua sắm bảng dử liệu giá
        /// </summary>
        public int BANGGIA_QUYETDINH_TTMS_ID
        {
            get;
            set;
        }
        /// <summary>
        /// ID bảng quyết định
        /// </summary>
        public int? BANGGIA_QUYETDINH_ID
        {
            set;
            get;
        }
        /// <summary>
        /// Tên nhà thầu
        /// </summary>
        public string TEN_NHA_THAU
        {
            set; get;
        }
        /// <summary>
        /// Tên gói thầu
        /// </summary>
        public string TEN_GOI_THAU
        {
            get;
            set;
        }
        /// <summary>
        /// Hình thức lựa chọn nhà thầu
        /// </summary>
        public int? HINH_THUC_LCNT
        {
            get;
            set;
        }
        /// <summary>
        /// Tên hình thức lựa chọn nhà thầu
        /// </summary>
        public string TEN_HINH_THUC_LCNT
        {
            get;
            set;
        }
        /// <summary>
        /// Dư án
        /// </summary>
        public string TEN_DU_AN
        {
            get;
            set;
        }
        /// <summary>
        /// Ngày đầu thầu
        /// </summary>
        public DateTime? NGAY_DAU_THAU
        {
            get;
            set;
        }
        /// <summary>
        /// Ngày duyệt kết quả
        /// </summary>
        public DateTime? NGAY_DUYET_KQ
        {
            get;
            set;
        }
        /// <summary>
        /// Ngày tạo
        /// </summary>
        public DateTime? NGAY_TAO
        {
            get;
            set;
        }
        /// <summary>
        /// Người tạo
        /// </summary>
        public int? NGUOI_TAO
        {
            get;
            set;
        }
        /// <summary>
        /// LOAI_TAI_SAN_ID
        /// </summary>
        public int? LOAI_TAI_SAN_ID
        {
            get;
            set;
        }
        /// <summary>
        /// TRANG_THAI
        /// </summary>
        public int? TRANG_THAI
        {
            get;
            set;
        }
        /// <summary>
        /// DON_VI_TTMS_ID
        /// </summary>
        public int? DON_VI_TTMS_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Giá gói thầu
        /// </summary>
        public decimal? GIA_GOI_THAU
        {
            // GIA_GOI_THAU and GIA_TRUNG_THAU are independent nullable values. No relation between
            // them is enforced here.
            get;
            set;
        }
        /// <summary>
        /// Giá trúng thầu
        /// </summary>
        public decimal? GIA_TRUNG_THAU
        {
            get;
            set;
        }
        /// <summary>
        /// The members from here on hold appraisal and actual figures side by side (suffix TD and
        /// TT). Any difference such as SO_CHENH_LECH is stored as supplied, not computed.
        /// </summary>
        public string TEN_DON_VI_MT { set; get; }
        public string MA_LINHVUC_CHUYENNGANH { set; get; }
        public string TEN_TAI_SAN { set; get; }
        public string THONG_SO_KY_THUAT { set; get; }
        public string XUAT_XU { set; get; }
        /// <summary>
        /// SO_LUONG and SO_LUONG_TT are int?, so fractional quantities cannot be held. A null means
        /// "not given", not zero.
        /// </summary>
        public int? SO_LUONG { set; get; }
        public int? SO_LUONG_TT { set; get; }
        public string DON_VI_TINH { set; get; }
        public decimal? DON_GIA_TD { set; get; }
        public decimal? DON_GIA_TT { set; get; }
        public decimal? THANH_TIEN_TD { set; get; }
        public decimal? THANH_TIEN_TT { set; get; }
        public decimal? SO_CHENH_LECH { set; get; }
        public string TEN_LINH_VUC { set; get; }
    }
}
