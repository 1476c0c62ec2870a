/*
 * Describes one forest type with code, name and optional parent, class and group ids. It
 * references an ASPNETUSER, a C_NHOM_BANG_GIA and a C_PHANLOAI_RUNG.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_RUNG
    {
        public int LOAI_RUNG_ID { get; set; }
        public string MA_LOAI_RUNG { get; set; }
        public string TEN_LOAI_RUNG { get; set; }
        public Nullable<int> LOAI_RUNG_CHA_ID { get; set; }
        public Nullable<int> PHANLOAI_RUNG_ID { get; set; }
        /// <summary>
        /// NHOM_RUNG_ID is a nullable Guid, the same type as C_NHOM_BANG_GIA.NHOM_BANG_GIA_ID.
        /// </summary>
        public Nullable<System.Guid> NHOM_RUNG_ID { get; set; }
        public string GHI_CHU { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_NHOM_BANG_GIA C_NHOM_BANG_GIA { get; set; }
        public virtual C_PHANLOAI_RUNG C_PHANLOAI_RUNG { get; set; }
    }
}
