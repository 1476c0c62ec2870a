/*
 * Record with an int ID, MA_MUCDICH code, name, description, nullable int status and creation
 * fields, plus an ASPNETUSER reference.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_MUCDICH_SUDUNG
    {
        public int ID { get; set; }
        public string MA_MUCDICH { get; set; }
        public string TEN_MUCDICH { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
