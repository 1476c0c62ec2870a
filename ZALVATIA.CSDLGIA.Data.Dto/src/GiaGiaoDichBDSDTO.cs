/*
 * Defines a record with region codes and names, an enterprise id and name, a content string, a
 * file name with its contents as a string, and change and update markers. It also defines a
 * select-item subtype keyed by int with one extra status. The record shares the region and creator
 * members with the other record DTOs in this set but has no price or party fields.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Only a nullable TRANGTHAI is added to Select2Item&lt;int&gt;.
    /// </summary>
    public class GiaGiaoDichBDSDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
    }
    /// <summary>
    /// DULIEU_BANGGIA_ID is a plain int here, unlike in GiaDatGDTTDTO, so an omitted link reads 0.
    /// FILE_CHANGED is a nullable bool and so has three states: true, false or unset. isCapNhat is
    /// a nullable int, not a bool. FILE_DATA holds the file contents as one string and is
    /// serialized along with the rest of the record. TrangThai and TRANG_THAI remain two separate
    /// members.
    /// </summary>
    public class GiaGiaoDichBDSDTO
    {
      
        /// <summary>id</summary>;
        [DataMemberAttribute()]
        public Nullable<int> Id { get; set; }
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
        /// <summary>DOANH_NGHIEP_ID</summary>;
        [DataMemberAttribute()]
        public Nullable<int> DOANH_NGHIEP_ID { get; set; }
        /// <summary>NOI_DUNG</summary>;
        [DataMemberAttribute()]
        public string NOI_DUNG { get; set; }
        /// <summary>NGAY_TAO</summary>;
        [DataMemberAttribute()]
        public Nullable<DateTime> NGAY_TAO { get; set; }
        /// <summary>text</summary>;
        [DataMemberAttribute()]
        public string text { get; set; }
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
        /// <summary>TEN_DOANH_NGHIEP</summary>;
        [DataMemberAttribute()]
        public string TEN_DOANH_NGHIEP { get; set; }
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

        /// <summary>FILE_CHANGED</summary>;
        [DataMemberAttribute()]
        public bool? FILE_CHANGED { get; set; }

        /// <summary>check update</summary>;
        [DataMemberAttribute()]
        public int? isCapNhat { get; set; }

    }
    

}
