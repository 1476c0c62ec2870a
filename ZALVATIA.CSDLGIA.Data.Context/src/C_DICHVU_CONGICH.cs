/*
 * A flat record keyed by DICHVU_CONGICH_ID, with name, code, nullable status and creation fields,
 * and one ASPNETUSER reference that starts null.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DICHVU_CONGICH
    {
        public int DICHVU_CONGICH_ID { get; set; }
        public string TEN_DICH_VU { get; set; }
        public string MA_DICH_VU { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
