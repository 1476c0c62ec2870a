/*
 * A flat record with an int key, code, name, description, nullable TRANGTHAI and LOAI_DVKCB ints,
 * creation fields and one ASPNETUSER reference that starts null until set.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DICHVU_KHAMCHUABENH
    {
        public int ID { get; set; }
        public string MA_DVKCB { get; set; }
        public string TEN_DVKCB { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> LOAI_DVKCB { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
