/*
 * Flat record: one non-nullable int, one string and one nullable DateTime, with no navigations.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class THEODOIGIA_DOANHNGHIEP
    {
        public int THEODOIGIA_DOANHNGHIEP_ID { get; set; }
        public string TEN_DOANHNGHIEP { get; set; }
        public Nullable<System.DateTime> THOIGIAN_GUI_GIA { get; set; }
    }
}
