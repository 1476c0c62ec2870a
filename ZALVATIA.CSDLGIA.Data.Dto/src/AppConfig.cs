/*
 * Serializable data contract holding a set of optional Guid identifiers plus one string setting.
 * Every member carries [DataMember], so a data-contract serializer writes each of them, and each
 * Guid is nullable so null can stand for no value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable, DataContract]
    public class AppConfig
    {
        [DataMember]
        public Guid? DatId { get; set; }
        [DataMember]
        public Guid? NhaId { get; set; }
        [DataMember]
        public Guid? VktId { get; set; }
        [DataMember]
        public Guid? PtvtId { get; set; }


        [DataMember]
        public Guid? TbVanPhongId { get; set; }
        [DataMember]
        public Guid? TbTruyenDanId { get; set; }
        [DataMember]
        public Guid? TbDongLucId { get; set; }


        [DataMember]
        public Guid? TbChuyenDungId { get; set; }
        [DataMember]
        public Guid? TbDoLuongId { get; set; }

        [DataMember]
        public Guid? CayLauNamId { get; set; }

        [DataMember]
        public Guid? CoDinhHuuHinhId { get; set; }
        [DataMember]
        public Guid? CoDinhVoHinhId { get; set; }
        [DataMember]
        public Guid? DacBietId { get; set; }

        /// <summary>
        /// The only member that is not a Guid; it is free text with no length limit or validation
        /// attribute.
        /// </summary>
        [DataMember]
        public string CheDoNhapLieu { get; set; }
    }
}
