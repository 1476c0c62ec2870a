/*
 * Entity row keyed by NHOM_TAI_SAN_ID, its first declared column. NGUOI_TAO is the only column
 * starting with NGUOI or holding USER, so CodeFirstModel can match it to ASPNETUSER.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_NHOM_TAI_SAN
    {
        public int NHOM_TAI_SAN_ID { get; set; }
        public string MA_NHOM_TAI_SAN { get; set; }
        public string TEN_NHOM_TAI_SAN { get; set; }
        public Nullable<int> LOAI_TAI_SAN_ID { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
