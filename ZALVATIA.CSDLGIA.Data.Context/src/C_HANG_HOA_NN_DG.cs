/*
 * Describes one goods item with code, name, price class code and unit, referencing an ASPNETUSER
 * and a C_PHAN_LOAI_GIA.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_HANG_HOA_NN_DG
    {
        public int ID { get; set; }
        public string MA_HANG_HOA { get; set; }
        public string TEN_HANG_HOA { get; set; }
        public string MA_PHAN_LOAI_GIA { get; set; }
        /// <summary>
        /// Unlike C_HANG_HOA_DK_KK, this class declares no unit navigation property for
        /// DON_VI_TINH_ID.
        /// </summary>
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_PHAN_LOAI_GIA C_PHAN_LOAI_GIA { get; set; }
    }
}
