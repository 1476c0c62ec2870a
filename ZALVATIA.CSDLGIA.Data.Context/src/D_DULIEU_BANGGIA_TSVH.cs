/*
 * Data row under a D_BANGGIA_QUYETDINH linked to a C_LOAI_TAI_SAN and a C_NHOM_TAI_SAN, with
 * nullable ints, decimals and text.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_TSVH
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> LOAI_TAI_SAN_ID { get; set; }
        public Nullable<int> NHOM_TAI_SAN_ID { get; set; }
        /// <summary>
        /// MA_DIA_BAN is a bare string code; this row has no C_DIA_BAN navigation.
        /// </summary>
        public string MA_DIA_BAN { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public Nullable<int> NAM_TRICH_LAP { get; set; }
        public Nullable<int> NAM_SU_DUNG { get; set; }
        public Nullable<int> SO_TANG { get; set; }
        public Nullable<decimal> DIEN_TICH { get; set; }
        public string THONGSO_KYTHUAT { get; set; }
        /// <summary>
        /// CHATLUONG_CONLAI, NGUYEN_GIA and GIATRI_CONLAI are independent decimals; the class does
        /// not derive one from the others.
        /// </summary>
        public Nullable<decimal> CHATLUONG_CONLAI { get; set; }
        public Nullable<decimal> NGUYEN_GIA { get; set; }
        public Nullable<decimal> GIATRI_CONLAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_LOAI_TAI_SAN C_LOAI_TAI_SAN { get; set; }
        public virtual C_NHOM_TAI_SAN C_NHOM_TAI_SAN { get; set; }
    }
}
