/*
 * Entity row keyed by PHANLOAI_RUNG_ID. STT and TRANG_THAI are unchecked nullable ints, and
 * CodeFirstModel can match NGUOI_TAO to ASPNETUSER by its NGUOI prefix.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_PHANLOAI_RUNG
    {
        public int PHANLOAI_RUNG_ID { get; set; }
        public string MA_PHANLOAI_RUNG { get; set; }
        public string TEN_PHANLOAI_RUNG { get; set; }
        public string GHI_CHU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
