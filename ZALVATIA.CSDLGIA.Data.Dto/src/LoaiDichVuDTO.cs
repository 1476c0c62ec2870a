/*
 * Record keyed by a string rather than an int, so its Select2Item subclass uses string as the type
 * argument; the select form repeats the nullable THEO_CAU_HINH flag from the DTO.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class LoaiDichVuDTOSelect : Select2Item<string>
    {
        public bool? THEO_CAU_HINH { set; get; }
    }
    #endregion
    #region DTOLoaiDichVu
    [Serializable, DataContract]
    public class LoaiDichVuDTO
    {
        /// <summary>
        /// Required rejects a null, empty or whitespace-only key.
        /// </summary>
        [DataMember, Key, Required]
        public string ID { get; set; }

        [DataMember, Required, MaxLength(200)]
        public string TEN_LOAI_DICHVU { get; set; }

        [DataMember]
        public int? STT { get; set; }

        [DataMember]
        public bool? THEO_CAU_HINH { set; get; }

        [DataMember]
        public string MA_MAN_HINH { set; get; }

    }
    #endregion
}
