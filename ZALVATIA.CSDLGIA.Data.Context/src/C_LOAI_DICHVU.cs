/*
 * Service type with a string ID, name, order, flags and a price class code, referencing a
 * C_PHAN_LOAI_GIA.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_DICHVU
    {
        public string ID { get; set; }
        public string TEN_LOAI_DICHVU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<bool> THEO_CAU_HINH { get; set; }
        public string MA_PHAN_LOAI_GIA { get; set; }
        /// <summary>
        /// TRANG_THAI is a nullable bool here, while TRANG_THAI_CAU_HINH is a nullable int.
        /// </summary>
        public Nullable<bool> TRANG_THAI { get; set; }
        public Nullable<int> TRANG_THAI_CAU_HINH { get; set; }

        public virtual C_PHAN_LOAI_GIA C_PHAN_LOAI_GIA { get; set; }
    }
}
