/*
 * Catalog entry with TEN_PHUONG_PHAP, MA_PHUONG_PHAP, MO_TA and nullable TRANG_THAI, NGUOI_TAO and
 * NGAY_TAO, linked to one ASPNETUSER. It is shared by many D_DULIEU_BANGGIA_TDG rows, a set the
 * constructor starts as an empty HashSet so it is never null on a new instance.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;
    
    public class TDG_C_PHUONGPHAP
    {
        public TDG_C_PHUONGPHAP()
        {
            this.D_DULIEU_BANGGIA_TDG = new HashSet<D_DULIEU_BANGGIA_TDG>();
        }
    
        public int ID { get; set; }
        public string TEN_PHUONG_PHAP { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public string MA_PHUONG_PHAP { get; set; }
        public string MO_TA { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG> D_DULIEU_BANGGIA_TDG { get; set; }
    }
}
