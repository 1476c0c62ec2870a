/*
 * Carries one row with an ID, a decimal SO_LUOT and three text fields, each marked DataMember on a
 * data contract; a separate empty subclass of Select2Item<int> sits beside it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Adds no members, so it offers exactly what Select2Item&lt;int&gt; provides.
    /// </summary>
    public class ThongKeTruyCapDTOSelect : Select2Item<int>{ }
    [Serializable]
    [DataContractAttribute]
    public class ThongKeTruyCapDTO
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int ID { get; set; }
        /// <summary>
        /// số lượt
        /// </summary>
        [DataMember]
        public decimal? SO_LUOT { get; set; }
        /// <summary>
        /// Loai dich vu
        /// </summary>
        [DataMember]
        public string LOAI_DICH_VU { get; set; }
        /// <summary>
        /// chức năng
        /// </summary>
        [DataMember]
        public string CHUC_NANG { get; set; }
        [DataMember]
        public string TEN_LOAI_DICHVU { get; set; }
    }
}
