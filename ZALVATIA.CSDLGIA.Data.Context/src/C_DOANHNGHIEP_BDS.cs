/*
 * A flat record with an int key, a string MA_DIA_BAN, a name, a nullable bool TRANGTHAI, creation
 * fields and one ASPNETUSER reference.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DOANHNGHIEP_BDS
    {
        public int ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string TEN_DOANHNGHIEP { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
