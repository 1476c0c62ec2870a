/*
 * Holds a string code, a name and a nullable status. The class has no numeric ID.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LINHVUC_CHUYENNGANH
    {
        public string MA_LINH_VUC { get; set; }
        public string TEN_LINH_VUC { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
    }
}
