/*
 * Entity Framework entity for one row: an int key VI_TRI_ID, text and audit columns, a user
 * reference and two child collections that the constructor creates empty, so a new instance can
 * take children at once.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_VI_TRI
    {
        public C_VI_TRI()
        {
            this.CH_COT = new HashSet<CH_COT>();
            this.C_NHOM_BANG_GIA = new HashSet<C_NHOM_BANG_GIA>();
        }
    
        public int VI_TRI_ID { get; set; }
        public string TEN_VI_TRI { get; set; }
        public string MA_VI_TRI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        /// <summary>
        /// This is a separate nullable int and has no tie to the VI_TRI_ID key.
        /// </summary>
        public Nullable<int> VI_TRI { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ICollection<CH_COT> CH_COT { get; set; }
        public virtual ICollection<C_NHOM_BANG_GIA> C_NHOM_BANG_GIA { get; set; }
    }
}
