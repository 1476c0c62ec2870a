/*
 * Entity Framework entity with no collections and so no constructor; it points up to one
 * DAT_C_NHOM and to one S_NGUOIDUNG through virtual references.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class DAT_C_VUNG
    {
        public int ID { get; set; }
        /// <summary>
        /// NHOM_ID is nullable, so a row may exist with no group number set.
        /// </summary>
        public Nullable<int> NHOM_ID { get; set; }
        public string MA_VUNG { get; set; }
        public string TEN_VUNG { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual DAT_C_NHOM DAT_C_NHOM { get; set; }
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
    }
}
