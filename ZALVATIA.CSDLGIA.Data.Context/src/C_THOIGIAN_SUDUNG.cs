/*
 * Entity row keyed by THOIGIAN_SUDUNG_ID. The THOIGIAN_SUDUNG property is text, not a time value,
 * and NGUOI_TAO can be matched to ASPNETUSER.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_THOIGIAN_SUDUNG
    {
        public int THOIGIAN_SUDUNG_ID { get; set; }
        public string MA_THOIGIAN_SUDUNG { get; set; }
        public string THOIGIAN_SUDUNG { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
