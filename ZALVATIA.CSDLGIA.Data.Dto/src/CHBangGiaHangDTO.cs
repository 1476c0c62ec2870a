using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Carries a minimum and maximum price for one cell, given by HANG_ID and COT_ID.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CHBangGiaHangDTO
    {
        /// <summary>
        /// Khóa chính
        /// </summary>
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Id hàng dữ liệu
        /// </summary>
        [DataMember]
        public int HANG_ID { get; set; }

        /// <summary>
        /// Cột giá trị
        /// </summary>
        [DataMember]
        public int COT_ID { get; set; }

        /// <summary>
        /// Both bounds are nullable, so either end of the range can be left open.
        /// </summary>
        [DataMember]
        public Nullable<decimal> GIA_TOI_DA { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_TOI_THIEU { get; set; }
    }
}
