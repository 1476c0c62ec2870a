/*
 * Data row under a D_BANGGIA_QUYETDINH carrying a text NOI_DUNG, a DON_GIA_TU and DON_GIA_DEN
 * decimal pair, and LOAI_DICH_VU.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_KGTDMN
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public string NOI_DUNG { get; set; }
        /// <summary>
        /// The two bounds are separate nullable decimals; either may be null and nothing checks
        /// their order.
        /// </summary>
        public Nullable<decimal> DON_GIA_TU { get; set; }
        public Nullable<decimal> DON_GIA_DEN { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
