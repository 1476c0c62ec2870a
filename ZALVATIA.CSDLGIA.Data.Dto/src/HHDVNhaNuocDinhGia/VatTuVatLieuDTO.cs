/*
 * Row shape with its own int Id, a nullable LOAI_VAT_LIEU_XD_ID, MA_PHAN_CAP and LOAI_CHA_ID, a
 * decimal amount, area code and name, nullable QUY and NAM, four TEN_PHAN_LOAI strings and several
 * nullable flags and links; every property is a data member.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia
{
    [Serializable]
    [DataContract]
    public class VatTuVatLieuDTO
    {
        /// <summary>
        /// Key of this row, separate from LOAI_VAT_LIEU_XD_ID, which here is nullable, unlike in
        /// DMVatTuVatLieuDTO.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int? LOAI_VAT_LIEU_XD_ID { get; set; }
        [DataMember]
        public string TEN_VAT_LIEU { get; set; }
        [DataMember]
        public int? LOAI_CHA_ID { get; set; }
        [DataMember]
        public string MA_PHAN_CAP { get; set; }
        [DataMember]
        public string DON_VI_TINH { get; set; }
        /// <summary>
        /// decimal avoids binary rounding of the amount; null means no value.
        /// </summary>
        [DataMember]
        public decimal? DON_GIA { get; set; }
        [DataMember]
        public bool? LA_CAP_NHO_NHAT { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public string MA_DIA_BAN { get; set; }
        [DataMember]
        public int? DULIEU_BANGGIA_VLXD_ID { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public int? DON_VI_ID { get; set; }
        [DataMember]
        public string TEN_DIA_BAN { get; set; }
        [DataMember]
        public string TEN_LOAI_VAT_LIEU { get; set; }
        /// <summary>
        /// No range check is made on QUY or NAM here; any int or null is accepted.
        /// </summary>
        [DataMember]
        public int? QUY { get; set; }
        [DataMember]
        public int? NAM { get; set; }
        [DataMember]
        public string TEN_PHAN_LOAI_1 { get; set; }
        [DataMember]
        public string TEN_PHAN_LOAI_2 { get; set; }
        [DataMember]
        public string TEN_PHAN_LOAI_3 { get; set; }
        [DataMember]
        public string TEN_PHAN_LOAI_4 { get; set; }
        [DataMember]
        public string LOAI_DICH_VU { get; set; }
        [DataMember]
        public bool? LA_GIA_CHI_TIET { get; set; }
    }
}
