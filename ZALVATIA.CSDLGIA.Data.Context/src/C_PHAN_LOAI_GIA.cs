/*
 * Entity row whose key is the string MA_PHAN_LOAI_GIA, as it is declared first. LOAI_DICHVU_ID is
 * text with no navigation, and NGUOI_TAO can pair with ASPNETUSER.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_PHAN_LOAI_GIA
    {
        public string MA_PHAN_LOAI_GIA { get; set; }
        public string TEN_PHAN_LOAI_GIA { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
