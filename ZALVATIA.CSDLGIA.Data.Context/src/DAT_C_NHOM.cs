/*
 * Entity Framework entity with an int ID key, code and name text, ordering and status ints, audit
 * fields, a user reference and two child collections that the constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class DAT_C_NHOM
    {
        public DAT_C_NHOM()
        {
            this.C_GIA_DAT = new HashSet<C_GIA_DAT>();
            this.DAT_C_VUNG = new HashSet<DAT_C_VUNG>();
        }
    
        public int ID { get; set; }
        public string MA_NHOM { get; set; }
        public string TEN_NHOM { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> STT { get; set; }
        /// <summary>
        /// TRANGTHAI is an int here, while DAT_C_VUNG holds TRANGTHAI as a nullable bool, so values
        /// from the two classes don't compare directly.
        /// </summary>
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual ICollection<C_GIA_DAT> C_GIA_DAT { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ICollection<DAT_C_VUNG> DAT_C_VUNG { get; set; }
    }
}
