/*
 * Holds an int key, a name and a nullable bool TRANG_THAI, plus a D_DULIEU_BANGGIA_GDDT collection
 * that the constructor starts empty.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_CAP_HOC
    {
        public C_CAP_HOC()
        {
            this.D_DULIEU_BANGGIA_GDDT = new HashSet<D_DULIEU_BANGGIA_GDDT>();
        }

        public int CAP_HOC_ID { get; set; }
        public string TEN_CAP_HOC { get; set; }
        public Nullable<bool> TRANG_THAI { get; set; }
    
        public virtual ICollection<D_DULIEU_BANGGIA_GDDT> D_DULIEU_BANGGIA_GDDT { get; set; }
    }
}
