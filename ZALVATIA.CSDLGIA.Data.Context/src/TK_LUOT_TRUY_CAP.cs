/*
 * Row with a nullable decimal SO_LUOT and string LOAI_DICH_VU and CHUC_NANG fields, plus a
 * navigation to one C_LOAI_DICHVU.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    
    public class TK_LUOT_TRUY_CAP
    {
        public int ID { get; set; }
        public Nullable<decimal> SO_LUOT { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public string CHUC_NANG { get; set; }
    
        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
    }
}
