/*
 * Pairs DinhMucSuDungDTO, a [Serializable] data contract of plain auto-properties, with
 * DinhMucSuDungDTOSelect, a Select2Item<int> subclass that adds a nullable TRANGTHAI. Neither
 * class holds logic or shared state.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class DinhMucSuDungDTOSelect: Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class DinhMucSuDungDTO
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// MaxLength(200) is enforced only when DataAnnotations validation runs; the setter itself
        /// accepts a string of any length.
        /// </summary>
        [DataMember]
        [MaxLength(200)]
        public String TEN_DINHMUC { get; set; }
        [DataMember]
        public String MA_DINHMUC { get; set; }
        [DataMember]
        public int? TRANGTHAI { get; set; }
        [DataMember]
        public Nullable<int> NGUOITAO_ID { get; set; }

        [DataMember]
        public Nullable<DateTime> NGAYTAO { get; set; }
        [DataMember]
        public String MO_TA { get; set; }
        [DataMember]
        public String TEN_NGUOI_TAO { get; set; }
    }
}
