/*
 * Serializable row of index values. Each period column is a nullable decimal, so a missing figure
 * arrives as null rather than zero, and it sits beside NAM, BANG_GIA_THANG and the DM_CHI_SO_ID
 * link.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class BCDuLieuCSGTD
    {
        /// <summary>
        /// Id is nullable, unlike the Id of BCBangGiaDTO, so a missing value stays null instead of
        /// becoming 0.
        /// </summary>
        [DataMember]
        public int? Id { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public string TEN_HIEN_THI { get; set; }
        [DataMember]
        public string MA_CHI_SO { get; set; }
        [DataMember]
        public decimal? KY_GOC_NAM { get; set; }
        [DataMember]
        public decimal? CUNG_THANG_NAM_TRUOC { get; set; }
        [DataMember]
        public decimal? THANG_12_NAM_TRUOC { get; set; }
        [DataMember]
        public decimal? THANG_TRUOC { get; set; }
        [DataMember]
        public int? BANG_GIA_THANG { get; set; }
        [DataMember]
        public int? NAM { get; set; }
        [DataMember]
        public int? DM_CHI_SO_ID { get; set; }
        [DataMember]
        public decimal? BINH_QUAN_CUNG_KY { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
    }
}
