/*
 * Serializable link record that pairs two nullable HSVB ids, each with a Ref title string beside
 * it, and is keyed by ID under Key and Required; an empty Select2 type is declared too.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class HoSoVanBanLQDTOSelect : Select2Item<int>
    {
    }
    [Serializable]
    [DataContract]
    public class HoSoVanBanLQDTO
    {
        [Key, Required]
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public int? HSVB_ID_GOC { get; set; }

        [DataMember]
        public string RefTitleOfHSVB_ID_GOC { get; set; }

        /// <summary>
        /// Nullable, so a record can hold only the first id.
        /// </summary>
        [DataMember]
        public int? HSVB_ID_LIENQUAN { get; set; }

        [DataMember]
        public string RefTitleOfHSVB_ID_LIENQUAN { get; set; }
    }
}
