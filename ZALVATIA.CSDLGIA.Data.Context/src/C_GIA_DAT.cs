/*
 * Describes one land price entry with code, name, description, order and status, linked to a
 * DAT_C_NHOM and an ASPNETUSER.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_GIA_DAT
    {
        public int GIA_DAT_ID { get; set; }
        public Nullable<int> NHOM_DAT_ID { get; set; }
        public string MA_GIA_DAT { get; set; }
        public string TEN_GIA_DAT { get; set; }
        public string MO_TA { get; set; }
        /// <summary>
        /// STT is nullable, so an entry may have no order number.
        /// </summary>
        public Nullable<int> STT { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual DAT_C_NHOM DAT_C_NHOM { get; set; }
    }
}
