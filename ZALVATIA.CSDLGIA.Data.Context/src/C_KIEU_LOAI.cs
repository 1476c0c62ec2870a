/*
 * Describes one C_KIEU_LOAI entry with code, name, description and status, referencing an
 * ASPNETUSER and a C_NHAN_HIEU.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_KIEU_LOAI
    {
        public int KIEU_LOAI_ID { get; set; }
        public string MA_KIEU_LOAI { get; set; }
        public string TEN_KIEU_LOAI { get; set; }
        public string MO_TA { get; set; }
        /// <summary>
        /// This is a string, the same type as C_NHAN_HIEU.MA_NHAN_HIEU, not an int.
        /// </summary>
        public string NHAN_HIEU_ID { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_NHAN_HIEU C_NHAN_HIEU { get; set; }
    }
}
