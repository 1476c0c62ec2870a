/*
 * Defines a record close to GiaDatGDTTDTO, with region codes and names, asset and property type
 * names, parties, a decimal price with unit, dates and status members. It adds a FILE_ID key, a
 * file name and contents, and change and update markers. A select-item subtype keyed by int adds
 * one status value. Every member is a plain auto-property, so the class computes nothing and only
 * carries what callers or serializers put in it.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Identical in shape to GiaDatGDTTDTOSelect: Select2Item&lt;int&gt; plus a nullable TRANGTHAI.
    /// </summary>
    public class GiaGiaoDichDatDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
    }
    /// <summary>
    /// FILE_ID is nullable while DULIEU_BANGGIA_ID is a plain int, so an absent file reads null but
    /// an absent link reads 0. With no DataContractAttribute on the class, DataContractSerializer
    /// handles it as a plain type and writes its public properties. LOAI_GIA and LOAI_BDS are
    /// nullable int codes whose display text travels separately in TEN_LOAI_GIA and TEN_LOAI_BDS,
    /// and nothing here keeps them in step.
    /// </summary>
    public class GiaGiaoDichDatDTO
    {
    
        /// <summary>id</summary>;
        [DataMemberAttribute()]
        public Nullable<int> Id { get; set; }

        /// <summary>FILE_ID</summary>;
        [DataMemberAttribute()]
        public Nullable<int> FILE_ID { get; set; }
        /// <summary>DULIEU_BANGGIA_ID (khóa ngoại của bảng dữ liệu bảng giá)</summary>;
        [DataMemberAttribute()]
        public int DULIEU_BANGGIA_ID { get; set; }
        /// <summary>MA_TINH</summary>;
        [DataMemberAttribute()]
        public string MA_TINH { get; set; }
        /// <summary>MA_HUYEN</summary>;
        [DataMemberAttribute()]
        public string MA_HUYEN { get; set; }
        /// <summary>MA_XA</summary>;
        [DataMemberAttribute()]
        public string MA_XA { get; set; }
        /// <summary>TEN_TAI_SAN</summary>;
        [DataMemberAttribute()]
        public string TEN_TAI_SAN { get; set; }
        /// <summary>TEN_LOAI_BDS</summary>;
        [DataMemberAttribute()]
        public string TEN_LOAI_BDS { get; set; }
        /// <summary>LOAI_GIA</summary>;
        [DataMemberAttribute()]
        public int? LOAI_GIA { get; set; }
        /// <summary>LOAI_BDS</summary>;
        [DataMemberAttribute()]
        public int? LOAI_BDS { get; set; }
        /// <summary>BEN_BAN_CHOTHUE</summary>;
        [DataMemberAttribute()]
        public string BEN_BAN_CHOTHUE { get; set; }
        /// <summary>BEN_MUA_THUE</summary>;
        [DataMemberAttribute()]
        public string BEN_MUA_THUE { get; set; }
        /// <summary>GIA_GIAO_DICH</summary>;
        [DataMemberAttribute()]
        public decimal? GIA_GIAO_DICH { get; set; }
        /// <summary>DON_VI_TINH_ID</summary>;
        [DataMemberAttribute()]
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        /// <summary>NGAY_GIAO_DICH</summary>;
        [DataMemberAttribute()]
        public Nullable<DateTime> NGAY_GIAO_DICH { get; set; }
        /// <summary>NGAY_TAO</summary>;
        [DataMemberAttribute()]
        public Nullable<DateTime> NGAY_TAO { get; set; }
        /// <summary>text</summary>;
        [DataMemberAttribute()]
        public string text { get; set; }
        /// <summary>DON_VI_TINH</summary>;
        [DataMemberAttribute()]
        public string DON_VI_TINH { get; set; }
        /// <summary>TEN_TINH</summary>;
        [DataMemberAttribute()]
        public string TEN_TINH { get; set; }
        /// <summary>TEN_HUYEN</summary>;
        [DataMemberAttribute()]
        public string TEN_HUYEN { get; set; }
        /// <summary>TEN_XA</summary>;
        [DataMemberAttribute()]
        public string TEN_XA { get; set; }
        /// <summary>NGUOI_TAO</summary>;
        [DataMemberAttribute()]
        public Nullable<int> NGUOI_TAO { get; set; }
        /// <summary>TEN_NGUOITAO</summary>;
        [DataMemberAttribute()]
        public string TEN_NGUOITAO { get; set; }
        /// <summary>TrangThai</summary>;
        [DataMemberAttribute()]
        public Nullable<int> TrangThai { get; set; }
        /// <summary>TRANG_THAI</summary>;
        [DataMemberAttribute()]
        public Nullable<int> TRANG_THAI { get; set; }
        /// <summary>FILE_NAME</summary>;
        [DataMemberAttribute()]
        public string FILE_NAME { get; set; }
        /// <summary>FILE_DATA</summary>;
        [DataMemberAttribute()]
        public string FILE_DATA { get; set; }

        /// <summary>isCapNhat</summary>;
        [DataMemberAttribute()]
        public int? isCapNhat { get; set; }

        ///<summary>FILE_CHANGED</summary>;
        [DataMemberAttribute()]
        public bool? FILE_CHANGED { get; set; }

        /// <summary>
        /// TEN_LOAI_GIA is the only member here without DataMemberAttribute. The class has no
        /// DataContractAttribute, so that attribute does not decide which members
        /// DataContractSerializer writes.
        /// </summary>
        public string TEN_LOAI_GIA { get; set; }
    }
}
