/*
 * Describes one goods item with code, name, type code and unit, referencing an ASPNETUSER, a unit
 * of measure and a C_LOAI_HANG_HOA_DK_KK.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_HANG_HOA_DK_KK
    {
        public int ID { get; set; }
        public string MA_HANG_HOA { get; set; }
        public string TEN_HANG_HOA { get; set; }
        /// <summary>
        /// This is a string, the same type as C_LOAI_HANG_HOA_DK_KK.MA_LOAI_HANG_HOA.
        /// </summary>
        public string MA_LOAI_HANG_HOA { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
        public virtual C_LOAI_HANG_HOA_DK_KK C_LOAI_HANG_HOA_DK_KK { get; set; }
    }
}
