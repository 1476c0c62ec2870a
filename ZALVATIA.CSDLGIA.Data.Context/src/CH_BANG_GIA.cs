/*
 * Holds one CH_BANG_GIA row and its links: a form, a unit, three C_DIA_BAN references, and
 * collections of rows, columns and decision links. Only the constructor does any work, giving each
 * collection an empty HashSet.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;

    public class CH_BANG_GIA
    {
        /// <summary>
        /// Empty sets rather than null let code call Add on any of the three collections of a fresh
        /// instance.
        /// </summary>
        public CH_BANG_GIA()
        {
            this.CH_BANG_GIA_HANG = new HashSet<CH_BANG_GIA_HANG>();
            this.CH_BANG_GIA_COT = new HashSet<CH_BANG_GIA_COT>();
            this.D_BANGGIA_QUYETDINH_CHBANGGIA = new HashSet<D_BANGGIA_QUYETDINH_CHBANGGIA>();
        }

        public int CH_BANG_GIA_ID { get; set; }
        public string MA_BANG_GIA { get; set; }
        public string TEN_BANG_GIA { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public Nullable<int> FORM_NHAP_ID { get; set; }
        public Nullable<System.Guid> NHOM_BANG_GIA_ID { get; set; }
        /// <summary>
        /// Four area codes are held as strings next to three C_DIA_BAN references. Nothing in this
        /// class ties each code to a reference.
        /// </summary>
        public string MA_DIA_BAN { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<int> LOAI_DAT_ID { get; set; }
        public Nullable<int> VI_TRI { get; set; }
        public Nullable<bool> GROUP_COT { get; set; }
        public Nullable<bool> LA_TRA_CUU { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>
        /// Creator and creation time exist twice, as NGUOI_TAO/NGAY_TAO and CREATED_BY/CREATE_DATE.
        /// Setting one pair leaves the other unchanged.
        /// </summary>
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> CREATED_BY { get; set; }
        public Nullable<System.DateTime> CREATE_DATE { get; set; }

        public virtual CH_FORM_NHAP CH_FORM_NHAP { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN1 { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN2 { get; set; }
        public virtual ICollection<CH_BANG_GIA_HANG> CH_BANG_GIA_HANG { get; set; }
        public virtual ICollection<CH_BANG_GIA_COT> CH_BANG_GIA_COT { get; set; }
        public virtual ICollection<D_BANGGIA_QUYETDINH_CHBANGGIA> D_BANGGIA_QUYETDINH_CHBANGGIA { get; set; }
    }
}
