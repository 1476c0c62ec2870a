/*
 * Three non-nullable int counts in a data contract; each starts at 0 and is always serialized.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTO
    [Serializable, DataContract]
    public class SoDemXoaDuLieu
    {
        [DataMember]
        public int CountTS { get; set; }
        [DataMember]
        public int CountLO { get; set; }
        [DataMember]
        public int CountCCDC { get; set; }
    }
    #endregion
}
