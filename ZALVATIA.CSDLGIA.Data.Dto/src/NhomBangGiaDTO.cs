/*
 * Data-contract record with two non-nullable Guid keys, Id and NHOM_BANG_GIA_ID, which are set
 * independently, plus three list properties that stay null until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class NhomBangGiaDTO
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public Guid NHOM_BANG_GIA_ID { get; set; }
        [DataMember]
        public string MA_NHOM { get; set; }
        [DataMember]
        public string TEN_NHOM { get; set; }
        [DataMember]
        public string GHI_CHU { get; set; }
        [DataMember]
        public string MO_TA { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
        [DataMember]
        public int? STT { get; set; }
        [DataMember]
        public string LOAI_DICH_VU { get; set; }
        /// <summary>
        /// ListViTriId, ListViTri and ListViTriIdUpdate are separate lists; nothing here keeps the
        /// ids in ListViTriId matching the ListViTri entries.
        /// </summary>
        [DataMember]
        public List<int> ListViTriId { get; set; }
        [DataMember]
        public List<ViTriDatDTO> ListViTri { get; set; }
        [DataMember]
        public List<int> ListViTriIdUpdate { get; set; }
        /// <summary>
        /// isUsedPlace is nullable, so null is distinct from false.
        /// </summary>
        [DataMember]
        public bool? isUsedPlace { get; set; }
    }
}
