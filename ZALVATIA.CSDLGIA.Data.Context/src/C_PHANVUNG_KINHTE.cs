/*
 * Entity row whose key is PHANVUNG_KINHTE_ID because it is declared first, so the later nullable
 * ID stays an ordinary column. NGUOI_TAO is the column CodeFirstModel can match to ASPNETUSER.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_PHANVUNG_KINHTE
    {
        public int PHANVUNG_KINHTE_ID { get; set; }
        public string MA_PHAN_VUNG { get; set; }
        public string TEN_PHAN_VUNG { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> ID { get; set; }
        public string GIA_TRI { get; set; }
        public Nullable<int> GIA_TRI_SAP_XEP { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
