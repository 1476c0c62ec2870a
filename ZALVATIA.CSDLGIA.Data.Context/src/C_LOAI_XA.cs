/*
 * Record with an int id, name, NGUOI_TAO and an ASPNETUSER reference.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_XA
    {
        public int LOAI_XA_ID { get; set; }
        public string TEN_LOAI_XA { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
