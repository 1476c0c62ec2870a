/*
 * A Select2Item<int> subclass with a nullable int status, and a DTO holding both LOAI_TAI_SAN_ID
 * and Id as non-nullable ints.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class LoaiTaiSanDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { set; get; }
    }
    #endregion
    #region DTO
    /// <summary>
    /// Without [DataContract] on the class, [DataMember] has no effect on which members are
    /// serialized, so all public read/write properties are; both ids default to 0 when unset.
    /// </summary>
    public class LoaiTaiSanDTO
    {
        [DataMember]
        public int LOAI_TAI_SAN_ID { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string TEN_LOAI_TAI_SAN { get; set; }
        [DataMember]
        public string MA_LOAI_TAI_SAN { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public string GHICHU { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

    }
    #endregion
}
