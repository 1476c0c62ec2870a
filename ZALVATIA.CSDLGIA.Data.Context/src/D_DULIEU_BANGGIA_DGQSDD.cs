/*
 * Entity Framework entity for one detail row under D_BANGGIA_QUYETDINH, with an int key, text
 * fields, one date, two decimals, audit fields and a single reference back to that record.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_DULIEU_BANGGIA_DGQSDD
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public string SO_VAN_BAN { get; set; }
        public string QD_KE_HOACH { get; set; }
        public string CANHAN_TOCHUC { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public Nullable<decimal> GIA_TRUNG_GIA { get; set; }
        public Nullable<System.DateTime> NGAY_DAU_GIA { get; set; }
        public string DIA_CHI { get; set; }
        public Nullable<decimal> THOI_HAN_SU_DUNG { get; set; }
        /// <summary>
        /// SO_TO and SO_THUA_DAT are strings, so they keep leading zeros and letters and sort as
        /// text, with "10" before "9".
        /// </summary>
        public string SO_TO { get; set; }
        public string SO_THUA_DAT { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
    
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
