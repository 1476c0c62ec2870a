/*
 * Records NOI_DUNG text with an updater id and update time, two optional BANGGIA ids and an
 * ASPNETUSER reference.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LICHSU
    {
        public int HI_ID { get; set; }
        public Nullable<int> BANGGIA_GDTT_ID { get; set; }
        public Nullable<int> BANGGIA_GDBDS_ID { get; set; }
        public string NOI_DUNG { get; set; }
        public Nullable<int> NGUOI_CAP_NHAT { get; set; }
        public Nullable<System.DateTime> NGAY_CAP_NHAT { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
