/*
 * Record with an int ID, code MA, name, status and creation fields, plus an ASPNETUSER reference.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LINHVUC_CTKC
    {
        public int ID { get; set; }
        public string MA { get; set; }
        public string TEN_LINHVUC { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
