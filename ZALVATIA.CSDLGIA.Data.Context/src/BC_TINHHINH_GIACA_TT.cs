/*
 * Plain data class for one BC_TINHHINH_GIACA_TT record: scalar columns plus virtual navigation
 * properties to users, price-list rows and files, with no logic of its own.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;

    public class BC_TINHHINH_GIACA_TT
    {
        /// <summary>
        /// Both collections start as empty HashSets, so callers can add related items to a new
        /// instance without a null check. A setter can still replace them later, including with
        /// null.
        /// </summary>
        public BC_TINHHINH_GIACA_TT()
        {
            this.BC_BANG_GIA_HANG_HOA = new HashSet<BC_BANG_GIA_HANG_HOA>();
            this.BC_FILE = new HashSet<BC_FILE>();
        }

        public int BC_TINHHINH_GCTT_ID { get; set; }
        public string TEN_BAO_CAO { get; set; }
        public string KY_HIEU_TEP { get; set; }
        public Nullable<int> DON_VI_ID { get; set; }
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        public Nullable<System.DateTime> HIEU_LUC_TU { get; set; }
        public Nullable<System.DateTime> HIEU_LUC_DEN { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NAM { get; set; }
        public Nullable<int> BANG_GIA_THANG { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_GUI { get; set; }
        public Nullable<System.DateTime> NGAY_GUI { get; set; }
        public Nullable<int> HINH_THUC_TAO { get; set; }
        public Nullable<int> TRANG_THAI_TRUYEN_NHAN { get; set; }

        /// <summary>
        /// There are two ASPNETUSER references. The class itself does not say which of NGUOI_TAO or
        /// NGUOI_GUI fills which.
        /// </summary>
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ASPNETUSER ASPNETUSER1 { get; set; }
        public virtual ICollection<BC_BANG_GIA_HANG_HOA> BC_BANG_GIA_HANG_HOA { get; set; }
        public virtual ICollection<BC_FILE> BC_FILE { get; set; }
    }
}
