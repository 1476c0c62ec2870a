/*
 * Brand record with a string code MA_NHAN_HIEU, name, note and status, referencing an ASPNETUSER
 * and a C_LOAI_XE. MA_LOAI_XE is a string, like C_LOAI_XE's code.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_NHAN_HIEU
    {
        public string MA_NHAN_HIEU { get; set; }
        public string TEN_NHAN_HIEU { get; set; }
        public string MA_LOAI_XE { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_LOAI_XE C_LOAI_XE { get; set; }
    }
}
