using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Carries one collected real-estate price record. The location is held as separate province,
    /// district and commune strings.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BatDongSanDTO
    {
        /// <summary>
        /// id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Tên vị trí
        /// </summary>
        [DataMember]
        public string TEN { get; set; }

        /// <summary>
        /// Tỉnh
        /// </summary>
        [DataMember]
        public string TINH { get; set; }

        /// <summary>
        /// Huyện
        /// </summary>
        [DataMember]
        public string HUYEN { get; set; }

        /// <summary>
        /// Xã
        /// </summary>
        [DataMember]
        public string XA { get; set; }

        /// <summary>
        /// Đơn giá
        /// </summary>
        [DataMember]
        public Nullable<decimal> DON_GIA { get; set; }

        /// <summary>
        /// Thông số kỹ thuật
        /// </summary>
        [DataMember]
        public string THONG_SO_KY_THUAT { get; set; }

        /// <summary>
        /// Phê duyệt chưa
        /// </summary>
        [DataMember]
        public Nullable<bool> PHE_DUYET { get; set; }

        /// <summary>
        /// Ngày thu thập 
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> NGAY_THU_THAP { get; set; }

       

      
    }
}
