/*
 * A flat record whose integer key is BAC_HANG_ID rather than ID, with nullable status, date and
 * NGUOI_TAO fields and one ASPNETUSER reference.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_BAC_HANG
    {
        public int BAC_HANG_ID { get; set; }
        public string MA_BAC_HANG { get; set; }
        public string TEN_BAC_HANG { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
