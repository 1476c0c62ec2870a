/*
 * Holds one record tied to other rows by the string codes LOAI_DICHVU_ID and MA_DIA_BAN, with two
 * nullable dates, a name and creator fields. References to C_DIA_BAN, S_NGUOIDUNG and
 * C_LOAI_DICHVU sit beside those codes.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_CAUHINH_DANHMUC
    {
        public C_CAUHINH_DANHMUC()
        {
            this.C_LOAI_GIA_TINH = new HashSet<C_LOAI_GIA_TINH>();
        }

        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        /// <summary>
        /// The two dates are separate nullable values; this class sets no order between them, and
        /// either or both may be null.
        /// </summary>
        public Nullable<System.DateTime> NGAY_BATDAU { get; set; }
        public Nullable<System.DateTime> NGAY_KETTHUC { get; set; }
        public string TEN_CAUHINH { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual ICollection<C_LOAI_GIA_TINH> C_LOAI_GIA_TINH { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
    }
}
