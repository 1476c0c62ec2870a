/*
 * A flat record with no constructor, so all its references start null; it holds two references to
 * its own type and two to ASPNETUSER, each independent of the nullable NGUOI_TAO number.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_CAP_CONG_TRINH
    {
        public int CAP_CONG_TRINH_ID { get; set; }
        public string MA_CAP_CONG_TRINH { get; set; }
        public string TEN_CAP_CONG_TRINH { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public string MO_TA { get; set; }
    
        public virtual C_CAP_CONG_TRINH C_CAP_CONG_TRINH1 { get; set; }
        public virtual C_CAP_CONG_TRINH C_CAP_CONG_TRINH2 { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ASPNETUSER ASPNETUSER1 { get; set; }
    }
}
