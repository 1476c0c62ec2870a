/*
 * Describes one price type within a string service type, and can point at another C_LOAI_GIA and
 * at a C_DANHMUC.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_GIA
    {
        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        /// <summary>
        /// LOAIGIA_ID_CHA matches ID's int type and C_LOAI_GIA2 is of the same class, so price
        /// types can nest.
        /// </summary>
        public Nullable<int> LOAIGIA_ID_CHA { get; set; }
        public string MA_LOAIGIA { get; set; }
        public string TEN_LOAIGIA { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<bool> DULIEU_SO { get; set; }
        public Nullable<int> DULIEU_REF_ID { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual C_LOAI_GIA C_LOAI_GIA2 { get; set; }
        public virtual C_DANHMUC C_DANHMUC { get; set; }
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
    }
}
