/*
 * An empty Select2Item<int> subclass and a data-contract DTO with a nullable Id, a non-nullable
 * LOAI_XA_ID, a name capped at 500 characters and a code capped at 50, plus status, creator,
 * description and the nullable ints LOAI and CAP.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class LoaiXaDTOSelect : Select2Item<int>
    {
    }
    #endregion
    #region DTOLoaiXa
    [Serializable, DataContract]
    public class LoaiXaDTO
    {
        [DataMember]
        public int? Id { get; set; }
        [DataMember]
        public int LOAI_XA_ID { get; set; }
        /// <summary>
        /// MaxLength lets null through, so a record with no name is valid; a 501-character name
        /// fails.
        /// </summary>
        [DataMember, MaxLength(500)]
        public string TEN_LOAI_XA { get; set; }
        [DataMember, MaxLength(50)]
        public string MA_LOAI_XA { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }
        [DataMember]
        public string MO_TA { get; set; }
        [DataMember]
        public int? LOAI { get; set; }
        [DataMember]
        public int? CAP { get; set; }
    }
    #endregion
}
