/*
 * Data-contract DTO with an int id, an optional LOAI_DAT_ID and a free-text LOAI_KHUNG_GIA, plus
 * an empty Select2Item<int> subclass that adds nothing to its base.
 */
using System;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class CauHinhLoaiDatDTOSelect : Select2Item<int>
    {

    }
    #endregion
    #region DTO
    [Serializable, DataContract]
    public class CauHinhLoaiDatDTO
    {
        [DataMember]
        public int CAUHINH_LOAIDAT_ID { get; set; }

        [DataMember]
        public int? LOAI_DAT_ID { get; set; }

        [DataMember]
        public string LOAI_KHUNG_GIA { get; set; }
    }
    #endregion
}
