/*
 * Describes one C_LOAI_CHITIEU entry within a service type and a C_NHOM_CHITIEU, and can point at
 * another entry of the same type.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_CHITIEU
    {
        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public Nullable<int> NHOM_CHITIEU_ID { get; set; }
        /// <summary>
        /// LOAI_CHITIEU_ID_CHA is a nullable int like ID, and C_LOAI_CHITIEU2 is a reference of the
        /// same class, so entries can refer to one another.
        /// </summary>
        public Nullable<int> LOAI_CHITIEU_ID_CHA { get; set; }
        public string MA_LOAI_CHITIEU { get; set; }
        public string TEN_LOAI_CHITIEU { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
        public virtual C_NHOM_CHITIEU C_NHOM_CHITIEU { get; set; }
        public virtual C_LOAI_CHITIEU C_LOAI_CHITIEU2 { get; set; }
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
    }
}
