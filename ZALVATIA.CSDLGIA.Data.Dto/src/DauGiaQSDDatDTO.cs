/*
 * Holds one record with document numbers, party and asset names, a decimal price and period, a
 * date, land location strings and region codes, linked to other rows by nullable integer keys. A
 * bool isError and a string message sit on the same record, so a per-row flag and text can travel
 * with its data. There is no logic: callers and serializers fill every value.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Unlike BangGiaQuyetDinhDTO, the class has no DataContractAttribute, so
    /// DataContractSerializer treats it as a plain type and writes its public properties whether or
    /// not they carry DataMemberAttribute. Most keys are Nullable&lt;int&gt;, which keeps absence
    /// apart from 0, but IdU4 (a Guid) and isError (a bool) are value types that always hold
    /// something. TrangThai and TRANG_THAI_QD are independent status members, and
    /// BANGGIA_QUYETDINH_ID is nullable here although it is a plain int on BangGiaQuyetDinhDTO.
    /// </summary>
    public class DauGiaQSDDatDTO
    {

        /// <summary>Id</summary>;
        [DataMemberAttribute()]
        public Nullable<int> Id { get; set; }
        /// <summary>DULIEU_BANGGIA_ID</summary>;
        [DataMemberAttribute()]
        public Nullable<int> DULIEU_BANGGIA_ID { get; set; }
        /// <summary>SO_VAN_BAN</summary>;
        [DataMemberAttribute()]
        public string SO_VAN_BAN { get; set; }
        /// <summary>QD_KE_HOACH</summary>;
        [DataMemberAttribute()]
        public string QD_KE_HOACH { get; set; }
        /// <summary>CANHAN_TOCHUC</summary>;
        [DataMemberAttribute()]
        public string CANHAN_TOCHUC { get; set; }
        /// <summary>TEN_TAI_SAN</summary>;
        [DataMemberAttribute()]
        public string TEN_TAI_SAN { get; set; }
        /// <summary>GIA_TRUNG_GIA</summary>;
        [DataMemberAttribute()]
        public Nullable<decimal> GIA_TRUNG_GIA { get; set; }
        /// <summary>NGAY_DAU_GIA</summary>;
        [DataMemberAttribute()]
        public Nullable<DateTime> NGAY_DAU_GIA { get; set; }
        /// <summary>DIA_CHI</summary>;
        [DataMemberAttribute()]
        public string DIA_CHI { get; set; }
        /// <summary>THOI_HAN_SU_DUNG</summary>;
        [DataMemberAttribute()]
        public Nullable<decimal> THOI_HAN_SU_DUNG { get; set; }
        /// <summary>SO_TO</summary>;
        [DataMemberAttribute()]
        public string SO_TO { get; set; }
        /// <summary>SO_THUA_DAT</summary>;
        [DataMemberAttribute()]
        public string SO_THUA_DAT { get; set; }
        /// <summary>BANGGIA_QUYETDINH_ID (khóa ngoại )</summary>;
        [DataMemberAttribute()]
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>NGAY_TAO</summary>;
        [DataMemberAttribute()]
        public Nullable<DateTime> NGAY_TAO { get; set; }
        /// <summary>NGUOI_TAO</summary>;
        [DataMemberAttribute()]
        public Nullable<int> NGUOI_TAO { get; set; }
        /// <summary>TRANG_THAI_QD</summary>;
        [DataMemberAttribute()]
        public Nullable<int> TRANG_THAI_QD { get; set; }
        /// <summary>DON_VI_ID</summary>;
        [DataMemberAttribute()]
        public Nullable<int> DON_VI_ID { get; set; }
        /// <summary>IdU4</summary>;
        [DataMemberAttribute()]
        public Guid IdU4 { get; set; }
        /// <summary>TrangThai</summary>;
        [DataMemberAttribute()]
        public Nullable<int> TrangThai { get; set; }
        /// <summary>MA_TINH</summary>;
        [DataMemberAttribute()]
        public string MA_TINH { get; set; }
        /// <summary>MA_HUYEN</summary>;
        [DataMemberAttribute()]
        public string MA_HUYEN { get; set; }
        /// <summary>MA_XA</summary>;
        [DataMemberAttribute()]
        public string MA_XA { get; set; }
        /// <summary>isError</summary>;
        [DataMemberAttribute()]
        public bool isError { get; set; }
        /// <summary>message</summary>;
        [DataMemberAttribute()]
        public string message { get; set; }

        /// <summary>TrangThaiCongKhai</summary>;
        [DataMemberAttribute()]
        public bool? TrangThaiCongKhai { get; set; }
    }
    }
