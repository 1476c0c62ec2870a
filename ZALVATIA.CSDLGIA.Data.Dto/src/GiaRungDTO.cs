/*
 * Holds one GiaRung price row: item name, unit, unit price, validity window, creator, decision id
 * and status, and area code. GiaRungDTOSelect is an empty Select2Item<int> subclass.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class GiaRungDTOSelect : Select2Item<int>
    {
    }

    [Serializable]
    [DataContract(IsReference = true)]
    public class GiaRungDTO
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 when not supplied.
        /// </summary>
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public string TEN_HANGHOA_DICHVU { get; set; }
        /// <summary>
        /// Unlike the unit ids in the other price rows here, this one is a string, not an int?.
        /// </summary>
        [DataMember]
        public string DON_VI_TINH_ID { get; set; }
        [DataMember]
        public decimal? DON_GIA { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public int? TRANG_THAI_QD { get; set; }
        [DataMember]
        public string MA_DIA_BAN { get; set; }
    }
}
