/*
 * Entity Framework entity for one detail row under D_BANGGIA_QUYETDINH, with an int key, a name,
 * one decimal amount and a location code. It holds references to a user and to four other rows.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_DULIEU_BANGGIA_CTKCHT
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public string TEN_CONG_TRINH { get; set; }
        public Nullable<int> LOAI_CONG_TRINH_ID { get; set; }
        public Nullable<int> LINH_VUC_ID { get; set; }
        /// <summary>
        /// This is a nullable decimal, so null means no amount was given, which is not the same as
        /// zero.
        /// </summary>
        public Nullable<decimal> GIA_CHO_THUE { get; set; }
        public string MA_DIA_BAN { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_LINH_VUC C_LINH_VUC { get; set; }
        public virtual C_LOAI_CONG_TRINH C_LOAI_CONG_TRINH { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
    }
}
