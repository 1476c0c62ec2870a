/*
 * Holds one record of nullable scalar fields plus two child collections, both started empty so
 * children can be added at once.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class CSTD_BANG_GIA
    {
        /// <summary>
        /// Neither element type overrides equality, so the sets compare by reference: one instance
        /// added twice stays once, but two objects with equal IDs stay twice.
        /// </summary>
        public CSTD_BANG_GIA()
        {
            this.CSTD_FILE = new HashSet<CSTD_FILE>();
            this.CSTD_DU_LIEU_BANG_GIA = new HashSet<CSTD_DU_LIEU_BANG_GIA>();
        }

        public int ID { get; set; }
        public Nullable<int> THANG { get; set; }
        public Nullable<int> NAM { get; set; }
        public Nullable<int> DON_VI_ID { get; set; }
        public Nullable<int> USER_ID { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> TRANG_THAI_TRUYEN_NHAN { get; set; }
    
        public virtual ICollection<CSTD_FILE> CSTD_FILE { get; set; }
        public virtual ICollection<CSTD_DU_LIEU_BANG_GIA> CSTD_DU_LIEU_BANG_GIA { get; set; }
    }
}
