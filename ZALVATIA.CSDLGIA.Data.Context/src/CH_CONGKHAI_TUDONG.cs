/*
 * Small record with an int ID, two optional ints and one ASPNETUSER reference.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class CH_CONGKHAI_TUDONG
    {
        public int ID { get; set; }
        public Nullable<int> HHDV_NN_DG_ID { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
