/*
 * Describes an entry that links to others of its own type through a collection and a single
 * reference, next to a nullable ID_CHA value; the constructor starts both collections empty.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class CSTD_DM_CHI_SO
    {
        public CSTD_DM_CHI_SO()
        {
            CSTD_DM_CHI_SO1 = new HashSet<CSTD_DM_CHI_SO>();
            this.CSTD_DU_LIEU_BANG_GIA = new HashSet<CSTD_DU_LIEU_BANG_GIA>();
        }

        public int ID { get; set; }
        /// <summary>
        /// A null ID_CHA is allowed, and changing it does not update CSTD_DM_CHI_SO2, nor the
        /// reverse.
        /// </summary>
        public Nullable<int> ID_CHA { get; set; }
        public string TEN_CHI_SO { get; set; }
        public string TEN_HIEN_THI { get; set; }
        public string MA_PHAN_CAP { get; set; }
        public string MA_CHI_SO { get; set; }
    
        public virtual ICollection<CSTD_DM_CHI_SO> CSTD_DM_CHI_SO1 { get; set; }
        public virtual CSTD_DM_CHI_SO CSTD_DM_CHI_SO2 { get; set; }
        public virtual ICollection<CSTD_DU_LIEU_BANG_GIA> CSTD_DU_LIEU_BANG_GIA { get; set; }
    }
}
