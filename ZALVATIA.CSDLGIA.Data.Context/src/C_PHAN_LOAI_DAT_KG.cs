/*
 * Entity row keyed by the int LOAI_DAT_ID that also carries a nullable Guid LOAI_DAT_UID.
 * LOAI_DAT_CHA_ID has no navigation of this type behind it, so it builds no self-relationship.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_PHAN_LOAI_DAT_KG
    {
        public int LOAI_DAT_ID { get; set; }
        public Nullable<System.Guid> LOAI_DAT_UID { get; set; }
        public string MA_LOAI_DAT { get; set; }
        public string TEN_LOAI_DAT { get; set; }
        public Nullable<int> LOAI_DAT_CHA_ID { get; set; }
        public string DON_VI_TINH { get; set; }
        public Nullable<int> CAP { get; set; }
        public string LOAI_KHUNG_GIA { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
