/*
 * A flat record of code, name, description, and nullable status and creation fields, with an
 * ASPNETUSER reference kept as a property separate from the NGUOITAO_ID number.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// Construction-type list entry. NGUOITAO_ID holds the creating user.
    /// </summary>
    public class CTKC_C_LOAI_CONGTRINH
    {
        public int ID { get; set; }
        public string TEN_LOAI_CONGTRINH { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public string MA_LOAI_CONGTRINH { get; set; }
        public string MO_TA { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
