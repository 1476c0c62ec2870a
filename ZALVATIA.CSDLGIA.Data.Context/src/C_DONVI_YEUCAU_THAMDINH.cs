/*
 * A flat record of an int key, name, code, and nullable status and creation fields, with no
 * references to other types.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DONVI_YEUCAU_THAMDINH
    {
        public int ID { get; set; }
        public string TEN_DON_VI { get; set; }
        public string MA_DON_VI { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
    }
}
