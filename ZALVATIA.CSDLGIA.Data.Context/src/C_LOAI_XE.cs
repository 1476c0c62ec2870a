/*
 * Holds a string code MA_LOAI_XE, a name and a nullable status, with no references.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_XE
    {
        public string MA_LOAI_XE { get; set; }
        public string TEN_LOAI_XE { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
    }
}
