/*
 * Record with ID, name, a nullable bool status and creation fields, referencing an S_NGUOIDUNG
 * rather than an ASPNETUSER.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_KIEULOAIXE_PHI
    {
        public int ID { get; set; }
        public string TEN_KIEULOAIXE { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
    }
}
