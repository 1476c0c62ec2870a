/*
 * Data row under a D_BANGGIA_QUYETDINH with nullable decimal amounts and rates, text fields and
 * int codes; D_BANGGIA_QUYETDINH is its only navigation.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_TDMN
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> DULIEU_KHUNGGIA_ID { get; set; }
        public Nullable<int> LOAI_KHUNG_GIA { get; set; }
        public string VI_TRI { get; set; }
        public string NOI_DUNG { get; set; }
        public Nullable<decimal> DON_GIA_THUE { get; set; }
        public Nullable<decimal> TY_LE { get; set; }
        public Nullable<decimal> DIEN_TICH { get; set; }
        public Nullable<decimal> GIA_HO_TRO { get; set; }
        /// <summary>
        /// TONG_TIEN_THUE is stored, not derived from DON_GIA_THUE, TY_LE, DIEN_TICH or
        /// THOI_GIAN_THUE, so changing those leaves it as it was.
        /// </summary>
        public Nullable<decimal> TONG_TIEN_THUE { get; set; }
        public string DOI_TUONG_THUE { get; set; }
        public Nullable<decimal> THOI_GIAN_THUE { get; set; }
        public Nullable<int> HINH_THUC_TRA_TIEN { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
