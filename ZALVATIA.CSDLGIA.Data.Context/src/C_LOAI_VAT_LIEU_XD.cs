/*
 * Building material type that can refer to another of its kind through LOAI_CHA_ID and
 * C_LOAI_VAT_LIEU_XD2. It also holds a MA_PHAN_CAP code and an LA_CAP_NHO_NHAT flag.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_VAT_LIEU_XD
    {
        public int LOAI_VAT_LIEU_XD_ID { get; set; }
        public string TEN_VAT_LIEU { get; set; }
        public Nullable<int> LOAI_CHA_ID { get; set; }
        public string MA_PHAN_CAP { get; set; }
        public Nullable<bool> LA_CAP_NHO_NHAT { get; set; }

        public virtual C_LOAI_VAT_LIEU_XD C_LOAI_VAT_LIEU_XD2 { get; set; }
    }
}
