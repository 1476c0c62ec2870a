/*
 * Two shapes for the same kind of record: a Select2Item<int> subclass that adds a nullable int
 * TRANG_THAI, and a data-contract DTO whose code and name strings carry MaxLength limits for
 * DataAnnotations validation.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class BacHangDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { set; get; }
    }
    #endregion
    #region DTO
    [Serializable, DataContract]
    public class BacHangDTO
    {
        /// <summary>
        /// Both a non-nullable BAC_HANG_ID and a nullable Id are carried; nothing in this class
        /// keeps the two in step.
        /// </summary>
        [DataMember]
        public int BAC_HANG_ID { get; set; }
        [DataMember]
        public int? Id { get; set; }
        [DataMember, MaxLength(50)]
        public string MA_BAC_HANG { get; set; }
        [DataMember, MaxLength(500)]
        public string TEN_BAC_HANG { get; set; }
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
    #endregion
}
