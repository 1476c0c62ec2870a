using System;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Marked for both contract serializers and [Serializable]. Only [DataMember] members go into
    /// contract output.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TrungThauHHDVDTO
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int ID
        {
            get;
            set;
        }
        /// <summary>
        /// ID bảng trúng thầu hàng hóa dịch vụ bảng dữ liệu giá
        /// </summary>
        [DataMember]
        public int DULIEU_BANGGIA_ID
        {
            // Non-nullable, so 0 when unset.
            get;
            set;
        }
        /// <summary>
        /// Tên dự án
        /// </summary>
        [DataMember]
        public string TEN_DU_AN
        {
            get;
            set;
        }
        /// <summary>
        /// Lĩnh vực chuyên ngành
        /// </summary>
        [DataMember]
        public string MA_LINHVUC_CHUYENNGANH
        {
            // Holds a code string, not an id. It is compared as text.
            get;
            set;
        }
        /// <summary>
        /// Tên nhà thầu
        /// </summary>
        [DataMember]
        public string TEN_NHA_THAU
        {
            get;
            set;
        }
        /// <summary>
        /// Giá gói thầu
        /// </summary>
        [DataMember]
        public decimal? GIA_GOI_THAU
        {
            // GIA_GOI_THAU and GIA_TRUNG_THAU are independent nullable values. No ordering between
            // them is enforced.
            get;
            set;
        }
        /// <summary>
        /// Giá trúng thầu
        /// </summary>
        [DataMember]
        public decimal? GIA_TRUNG_THAU
        {
            get;
            set;
        }
        /// <summary>
        /// Ngày đầu thầu
        /// </summary>
        [DataMember]
        public DateTime? NGAY_DAU_THAU
        {
            get;
            set;
        }
        /// <summary>
        /// Ngày duyệt kết quả
        /// </summary>
        [DataMember]
        public DateTime? NGAY_DUYET_KQ
        {
            get;
            set;
        }
        /// <summary>
        /// Hình thức thầu
        /// </summary>
        [DataMember]
        public int? HINH_THUC_THAU
        {
            get;
            set;
        }
        /// <summary>
        /// Tên hình thức thầu
        /// </summary>
        [DataMember]
        public string TEN_HINH_THUC_THAU
        {
            get;
            set;
        }
        /// <summary>
        /// Hàng hóa - dịch vụ
        /// </summary>
        [DataMember]
        public string LOAI_HANG_HOA_ID
        {
            // Typed as string despite the _ID suffix, so it is matched as text.
            get;
            set;
        }
        [DataMember]
        public string TEN_GOI_THAU { set; get; }
        [DataMember]
        public string DON_VI_MOI_THAU { set; get; }
        [DataMember]
        public string TEN_LOAI_HANG_HOA { set; get; }
        /// <summary>
        /// NGAY_TAO
        /// </summary>
        [DataMember]
        public DateTime? NGAY_TAO
        {
            get;
            set;
        }
        /// <summary>
        /// NGUOI_TAO
        /// </summary>
        [DataMember]
        public int? NGUOI_TAO
        {
            get;
            set;
        }
        /// <summary>
        /// BANGGIA_QUYETDINH_ID
        /// </summary>
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID
        {
            get;
            set;
        }

        [DataMember]
        public string MA_DIA_BAN { get; set; }
        /// <summary>
        /// The validity range is nullable on both ends, and nothing here checks the order of its
        /// ends.
        /// </summary>
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMember]
        public int? TRANG_THAI_QD { get; set; }
        [DataMember]
        public int? DON_VI_ID { get; set; }
        [DataMember]
        public string MA_TINH { get; set; }
        [DataMember]
        public string MA_HUYEN { get; set; }
        [DataMember]
        public string MA_XA { get; set; }
        /// <summary>
        /// isError and message carry a per-row outcome with the data.
        /// </summary>
        [DataMember]
        public bool isError { get; set; }
        [DataMember]
        public string message { get; set; }

    }
}
