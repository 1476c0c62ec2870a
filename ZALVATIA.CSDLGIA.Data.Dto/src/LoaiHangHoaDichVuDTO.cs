/*
 * A Select2Item<string> subclass with a nullable int status, and a DTO keyed by a string Id with
 * code, name, status and creator fields.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class LoaiHangHoaDichVuDTOSelect : Select2Item<string>
    {
        public int? TRANG_THAI { set; get; }
    }
    #endregion
    #region DTO
    /// <summary>
    /// The class has no [DataContract], so the [DataMember] marks do not pick its members; a
    /// data-contract serializer treats it as a plain type and takes every public read/write
    /// property.
    /// </summary>
    public class LoaiHangHoaDichVuDTO
    {
        [DataMember]
        public string Id { set; get; }
        [DataMember]
        public string TEN_LOAI_HANG_HOA { get; set; }
        [DataMember]
        public string MA_LOAI_HANG_HOA { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public string MO_TA { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
    }
    #endregion
}
