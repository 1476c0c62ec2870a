/*
 * Entity Framework entity with a Guid key that stores a value as text in GIA_TRI. Guid fields tie
 * it to other rows, and nullable ints tie it to a D_BANGGIA_QUYETDINH record, a CH_BANG_GIA and
 * further records. The class itself doesn't assign the key.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_DULIEU_BANGGIA_CAUHINH
    {
        public System.Guid ID { get; set; }
        public Nullable<System.Guid> HANG_DULIEU_ID { get; set; }
        public Nullable<System.Guid> BANG_GIA_HANG_ID { get; set; }
        public Nullable<System.Guid> COT_ID { get; set; }
        /// <summary>
        /// GIA_TRI and GIA_TRI_OLD are strings, so callers must parse any number they hold. The
        /// class never copies GIA_TRI into GIA_TRI_OLD.
        /// </summary>
        public string GIA_TRI { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>
        /// NGUOI_TAO/NGAY_TAO and CREATED_BY/CREATED_DATE below are two separate pairs with the
        /// same types, and nothing here keeps them equal.
        /// </summary>
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<System.Guid> BANG_GIA_HANG_CHA_ID { get; set; }
        public Nullable<System.Guid> NHOM_BANG_GIA_ID { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public string TEN_KV_DV_HC { get; set; }
        public Nullable<int> LOAI_DAT_ID { get; set; }
        public Nullable<decimal> HE_SO { get; set; }
        public string GIA_TRI_OLD { get; set; }
        public Nullable<int> CH_BANG_GIA_ID { get; set; }
        public Nullable<int> DULIEU_BANGGIA_CAUHINH_ID { get; set; }
        public Nullable<int> GP_UNITPRICE_ID { get; set; }
        public Nullable<int> GP_UNITPRICE_MUCDO_ID { get; set; }
        public Nullable<int> DVTINH_ID { get; set; }
        public Nullable<int> SO_TAI_SAN { get; set; }
        public Nullable<int> CREATED_BY { get; set; }
        public Nullable<System.DateTime> CREATED_DATE { get; set; }
    
        public virtual C_PHAN_LOAI_DAT C_PHAN_LOAI_DAT { get; set; }
        public virtual CH_BANG_GIA_HANG CH_BANG_GIA_HANG { get; set; }
        public virtual CH_COT CH_COT { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
