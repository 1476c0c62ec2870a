/*
 * Record with an int ID, MA_LINH_VUC code, name, MOTA text, nullable status and creation fields,
 * plus an ASPNETUSER reference.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LINH_VUC
    {
        public int ID { get; set; }
        public string MA_LINH_VUC { get; set; }
        public string TEN_LINH_VUC { get; set; }
        public string MOTA { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
