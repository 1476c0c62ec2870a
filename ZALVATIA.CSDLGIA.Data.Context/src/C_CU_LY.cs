/*
 * A flat record keyed by CU_LY_ID, with code, name, description, nullable status and creation
 * fields, and one ASPNETUSER reference that starts null.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_CU_LY
    {
        public int CU_LY_ID { get; set; }
        public string MA_CU_LY { get; set; }
        public string TEN_CU_LY { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
