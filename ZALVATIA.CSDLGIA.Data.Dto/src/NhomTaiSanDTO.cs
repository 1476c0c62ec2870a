/*
 * Defines NhomTaiSanDTO, a [Serializable] data contract of auto-properties with length limits on
 * MA_NHOM_TAI_SAN and TEN_NHOM_TAI_SAN; it holds no logic.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using ZALVATIA.Utils.Repository;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class NhomTaiSanDTO
    {
        /// <summary>
        /// NHOM_TAI_SAN_ID and Id are separate serialized ints, both 0 by default. Nothing in the
        /// class keeps them in step, so a caller that sets one leaves the other at 0.
        /// </summary>
        [DataMember]
        public int NHOM_TAI_SAN_ID { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        [MaxLength(50)]
        public string MA_NHOM_TAI_SAN { get; set; }
        [DataMember]
        [MaxLength(500)]
        public string TEN_NHOM_TAI_SAN { get; set; }
        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }
        [DataMember]
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        [DataMember]
        public Nullable<int> LOAI_TAI_SAN_ID { get; set; }
        [DataMember]
        public string GHICHU { get; set; }
    }
}
