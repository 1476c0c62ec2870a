/*
 * Holds a code, name, description, nullable status and creation fields, and an ASPNETUSER
 * reference. Its D_DULIEU_BANGGIA_NSSH collection is started empty by the constructor, so rows can
 * be added at once.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DINHMUC_SUDUNG
    {
        public C_DINHMUC_SUDUNG()
        {
            this.D_DULIEU_BANGGIA_NSSH = new HashSet<D_DULIEU_BANGGIA_NSSH>();
        }

        public int ID { get; set; }
        public string TEN_DINHMUC { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public string MA_DINHMUC { get; set; }
        public string MO_TA { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_NSSH> D_DULIEU_BANGGIA_NSSH { get; set; }
    }
}
