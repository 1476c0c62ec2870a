/*
 * Entity row keyed by PHUONG_THUC_ID. MA_PHUONG_THUC, TEN_PHUONG_THUC and MO_TA are unchecked
 * text, and NGUOI_TAO can be matched to ASPNETUSER.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_PHUONGTHUC_THUCHIEN
    {
        public int PHUONG_THUC_ID { get; set; }
        public string MA_PHUONG_THUC { get; set; }
        public string TEN_PHUONG_THUC { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
