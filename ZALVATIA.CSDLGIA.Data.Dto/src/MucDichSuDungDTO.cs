/*
 * Declares MucDichSuDungDTO, a [Serializable] data contract of plain auto-properties, and
 * MucDichSuDungDTOSelect, a Select2Item<int> subclass that adds a nullable TRANGTHAI; neither has
 * logic.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class MucDichSuDungDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class MucDichSuDungDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public String TEN_MUCDICH { get; set; }
        [DataMember]
        public String MA_MUCDICH { get; set; }
        [DataMember]
        public String MO_TA { get; set; }
        [DataMember]
        public int? TRANGTHAI { get; set; }
        /// <summary>
        /// NGUOITAO_ID and TEN_NGUOI_TAO are set separately; the class does not derive one from the
        /// other.
        /// </summary>
        [DataMember]
        public Nullable<int> NGUOITAO_ID { get; set; }
        [DataMember]
        public Nullable<DateTime> NGAYTAO { get; set; }
        [DataMember]
        public String TEN_NGUOI_TAO { get; set; }
    }
}
