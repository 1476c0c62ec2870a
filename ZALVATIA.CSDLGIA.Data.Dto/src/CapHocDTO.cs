/*
 * A Select2Item<int> subclass and a data-contract DTO for one record type; here TRANG_THAI is a
 * nullable bool in both, unlike the nullable int used in several sibling DTOs.
 */
using System;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class CapHocDTOSelect : Select2Item<int>
    {
        public bool? TRANG_THAI { set; get; }
    }
    #endregion

    #region DTO
    [Serializable, DataContract]
    public class CapHocDTO
    {
        [DataMember]
        public int CAP_HOC_ID { get; set; }

        [DataMember]
        public string TEN_CAP_HOC { get; set; }

        [DataMember]
        public bool? TRANG_THAI { get; set; }
    }
    #endregion
}
