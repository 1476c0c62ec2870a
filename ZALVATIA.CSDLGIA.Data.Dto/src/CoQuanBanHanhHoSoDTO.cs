/*
 * Data-contract DTO with a key ID, a required name capped at 200 characters, an optional bool
 * status and creator fields, plus an empty Select2Item<int> subclass.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class CoQuanBanHanhHoSoDTOSelect : Select2Item<int>
    {

    }
    #endregion
    #region DTO
    [Serializable, DataContract]
    public class CoQuanBanHanhHoSoDTO
    {
        [DataMember, Key, Required]
        public int ID { get; set; }

        [DataMember, Required, MaxLength(200)]
        public string TEN_COQUAN_BANHANH { get; set; }

        [DataMember]
        public bool? TRANGTHAI { get; set; }

        /// <summary>
        /// The creator appears twice, as the nullable NGUOITAO_ID and the unvalidated NGUOI_TAO
        /// string; nothing here keeps them consistent.
        /// </summary>
        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string NGUOI_TAO { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }
    }
    #endregion
}
