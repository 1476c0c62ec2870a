/*
 * Defines one record class, KeKhaiGiaHHDVDTO, and two empty subclasses of Select2Item<string>. The
 * record is a flat set of ids, decimal amounts, names, dates, area codes and an error flag with a
 * message, and it has no methods. KeKhaiGiaHHDVDTO carries [Serializable] and [DataContract], so
 * DataContractSerializer writes only the members tagged [DataMember]. Nothing here checks or
 * derives a value, so the code that fills the object decides every field.
 */
using System;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Adds no members; the class is a separate type that takes its whole shape from
    /// Select2Item&lt;string&gt;.
    /// </summary>
    public class KeKhaiGiaHHDVDTOSelect : Select2Item<string>
    {
    }

    [Serializable]
    [DataContract]
    public class KeKhaiGiaHHDVDTO
    {
        /// <summary>
        /// This is the only property in the class without [DataMember]. Because the class is a
        /// [DataContract], DataContractSerializer leaves it out, so its value is lost in a round
        /// trip through that serializer.
        /// </summary>
        public int countTrungBinh { get; set; }
        /// <summary>
        /// Id and DULIEU_BANGGIA_ID are plain int and read 0 when unset, while most other ids here
        /// are Nullable&lt;int&gt; and read null.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public Nullable<int> NGUON_THONG_TIN_ID { get; set; }

        [DataMember]
        public Nullable<int> HANG_HOA_ID { get; set; }
        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }
        [DataMember]
        public Nullable<int> DON_VI_ID { get; set; }
        [DataMember]
        public string QUYCACH_CHATLUONG { get; set; }
        [DataMember]
        public Nullable<int> DON_VI_TINH_ID { get; set; }

        /// <summary>
        /// The four decimal amounts are independent nullable properties. Nothing here computes
        /// GIA_TANG_GIAM or TY_LE_TANG_GIAM from the other two, so any relation between them holds
        /// only if the filling code sets it.
        /// </summary>
        [DataMember]
        public Nullable<decimal> GIA_HIEN_HANH { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_MOI { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_TANG_GIAM { get; set; }
        [DataMember]
        public Nullable<decimal> TY_LE_TANG_GIAM { get; set; }
        [DataMember]
        public string MA_DIA_BAN { get; set; }
        [DataMember]
        public Nullable<DateTime> NGAY_TAO { get; set; }
        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }
        [DataMember]
        public string LOAI_DICH_VU { get; set; }

        [DataMember]
        public string LOAI_HANGHOA_ID { get; set; }
        [DataMember]
        public string MA_LOAI_HANGHOA { get; set; }
        [DataMember]
        public string TEN_DOANH_NGHIEP { get; set; }

        [DataMember]
        public string TEN_HANG_HOA { get; set; }        
        [DataMember]
        public string TEN_DON_VI_TINH { get; set; }

        [DataMember]
        public string MA_TINH { set; get; }
        [DataMember]
        public string MA_HUYEN { set; get; }
        [DataMember]
        public string MA_XA { set; get; }

        [DataMember]
        public Nullable<int> DOANH_NGHIEP_ID { get; set; }

        /// <summary>
        /// isError is a non-nullable bool and stays false until set, and message stays null until
        /// set; nothing in the class ties the two together.
        /// </summary>
        [DataMember]
        public bool isError { set; get; }
        [DataMember]
        public string message { set; get; }

        [DataMember]
        public string SO_QUYET_DINH { set; get; }
        [DataMember]
        public Nullable<DateTime> AP_DUNG_TU { set; get; }
        [DataMember]
        public Nullable<DateTime> AP_DUNG_DEN { set; get; }
    }

    /// <summary>
    /// Another Select2Item&lt;string&gt; subclass with no members, shaped the same as
    /// KeKhaiGiaHHDVDTOSelect.
    /// </summary>
    public class HHDVBinhOnGiaSelect : Select2Item<string>
    {
    }
}
