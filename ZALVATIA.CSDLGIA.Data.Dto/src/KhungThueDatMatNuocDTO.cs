/*
 * Declares KhungThueDatMatNuocDTO, a property bag with one DON_GIA_TU/DON_GIA_DEN pair of nullable
 * decimals, plus ids, effective dates, area codes and an error flag with a message. It has no
 * behaviour, so the order of the pair and any handling of nulls are left to the code that fills
 * and reads it.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class KhungThueDatMatNuocDTO
    {
        /// <summary>
        /// The int? shorthand is the same type as the Nullable&lt;int&gt; used in the other DTOs.
        /// DULIEU_BANGGIA_ID below is a plain int and reads 0 when unset.
        /// </summary>
        [DataMember]
        public int? Id { get; set; }
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public string NOI_DUNG { get; set; }
        [DataMember]
        public decimal? DON_GIA_TU { get; set; }
        [DataMember]
        public decimal? DON_GIA_DEN { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMember]
        public int? TRANG_THAI_QD { get; set; }
        [DataMember]
        public int? DON_VI_ID { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public string LOAI_DICH_VU { get; set; }
        [DataMember]
        public Nullable<int> TrangThai { get; set; }
        /// <summary>
        /// IdU4 is a non-nullable Guid and is set independently of the nullable Id; the class does
        /// not link the two.
        /// </summary>
        [DataMember]
        public Guid IdU4 { set; get; }
        [DataMember]
        public string MA_TINH { set; get; }
        [DataMember]
        public string MA_HUYEN { set; get; }
        [DataMember]
        public string MA_XA { set; get; }
        [DataMember]
        public bool isError { set; get; }
        [DataMember]
        public string message { set; get; }
    }
}
