/*
 * Has the same shape as C_LOAI_TAI_SAN but is a separate class. Its id, code and name carry a TDG_
 * prefix, and an MO_TA description takes the place of GHICHU.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_TAI_SAN_TDG
    {
        public int TDG_LOAI_TAI_SAN_ID { get; set; }
        public string TDG_MA_LOAI_TAI_SAN { get; set; }
        public string TDG_TEN_LOAI_TAI_SAN { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
