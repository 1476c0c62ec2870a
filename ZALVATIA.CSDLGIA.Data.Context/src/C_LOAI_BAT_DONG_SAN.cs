/*
 * Record for C_LOAI_BAT_DONG_SAN with an int id, code, name, description, nullable status and
 * creation fields, and an ASPNETUSER reference.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_BAT_DONG_SAN
    {
        public int LOAI_BAT_DONG_SAN_ID { get; set; }
        public string MA_LOAI { get; set; }
        public string TEN_LOAI_BAT_DONG_SAN { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
