/*
 * A Select2Item<string> subclass that adds a nullable status and MA_LOAI_XE, and a data-contract
 * DTO keyed by a string Id that carries the same MA_LOAI_XE along with a code and name under
 * length caps.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class NhanHieuDTOSelect : Select2Item<string>
    {
        public int? TRANG_THAI { set; get; }
        public string MA_LOAI_XE { get; set; }
    }
    #endregion
    #region DTO
    [Serializable, DataContract]
    public class NhanHieuDTO
    {
        [DataMember]
        public string Id { get; set; }
        /// <summary>
        /// MA_LOAI_XE and LOAI_XE are separate strings with no validation; nothing here ties one to
        /// the other.
        /// </summary>
        [DataMember]
        public string MA_LOAI_XE { get; set; }
        [DataMember, MaxLength(50)]
        public string MA_NHAN_HIEU { get; set; }
        [DataMember, MaxLength(500)]
        public string TEN_NHAN_HIEU { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
        [DataMember]
        public string GHICHU { get; set; }
        [DataMember]
        public string LOAI_XE { get; set; }
    }
    #endregion
}
