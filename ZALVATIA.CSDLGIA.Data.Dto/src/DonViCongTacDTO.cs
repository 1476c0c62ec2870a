/*
 * Data-contract record in which every property is a [DataMember] and either nullable or a
 * reference, so a deserialized instance can leave any of them null.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class DonViCongTacDTO
    {
        [DataMember]
        public int? Id { get; set; }
        [DataMember]
        public string MA_DONVI { get; set; }
        [DataMember]
        public string TEN_DONVI { get; set; }
        [DataMember]
        public string GHICHU { get; set; }

        [DataMember]
        public int? STT { get; set; }
        [DataMember]
        public int? TRANGTHAI { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }
        [DataMember]
        public string TEN_NGUOITAO { get; set; }
        [DataMember]
        public DateTime? NGAYTAO { get; set; }

        /// <summary>
        /// DONVI_ID, MA_TINH, MA_HUYEN and MA_XA are held independently; nothing here checks that
        /// the codes agree with one another or with TINHTHANH.
        /// </summary>
        [DataMember]
        public int? DONVI_ID { get; set; }
        [DataMember]
        public string MA_TINH { get; set; }
        [DataMember]
        public string MA_HUYEN { get; set; }
        [DataMember]
        public string MA_XA { get; set; }
        [DataMember]
        public string TINHTHANH { get; set; }
    }
}
