/*
 * Data-contract record with a non-nullable LOAI_DUONG_ID and a separate nullable Id; nothing here
 * sets one from the other.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class LoaiDuongDTO
    {
        [DataMember]
        public int LOAI_DUONG_ID { get; set; }
        [DataMember]
        public int? Id { get; set; }
        /// <summary>
        /// The MaxLength limits of 50 and 500 apply only when data-annotation validation runs, not
        /// on assignment.
        /// </summary>
        [MaxLength(50)]
        [DataMember]
        public string MA_LOAI_DUONG { get; set; }
        [MaxLength(500)]
        [DataMember]
        public string TEN_LOAI_DUONG { get; set; }
        [DataMember]
        public string MO_TA { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
    }
}
