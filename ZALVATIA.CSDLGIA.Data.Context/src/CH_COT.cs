/*
 * Defines one column with a Guid id, name, display name, value type and placement. It links to a
 * position and a land class, and holds collections of the form links, table links, cell values and
 * configured data that refer to it.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;

    public class CH_COT
    {
        /// <summary>
        /// All four collections start empty, so related items can be added to a new column without
        /// null checks.
        /// </summary>
        public CH_COT()
        {
            this.CH_FORM_NHAP_COT = new HashSet<CH_FORM_NHAP_COT>();
            this.CH_BANG_GIA_COT = new HashSet<CH_BANG_GIA_COT>();
            this.CH_BANG_GIA_HANG_DULIEU = new HashSet<CH_BANG_GIA_HANG_DULIEU>();
            this.D_DULIEU_BANGGIA_CAUHINH = new HashSet<D_DULIEU_BANGGIA_CAUHINH>();
        }

        public System.Guid COT_ID { get; set; }
        public string TEN_COT { get; set; }
        public string TEN_HIEN_THI { get; set; }
        public string KIEU_GIA_TRI { get; set; }
        public string COMPONENT_NAME { get; set; }
        /// <summary>
        /// COT_CHA_ID has the same Guid type as COT_ID, letting a column name a parent column, but
        /// no parent reference is declared.
        /// </summary>
        public Nullable<System.Guid> COT_CHA_ID { get; set; }
        public Nullable<int> VI_TRI { get; set; }
        public Nullable<int> VI_TRI_DAT_ID { get; set; }
        public Nullable<int> LOAI_DAT_ID { get; set; }
        public Nullable<bool> CO_TRA_CUU { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual C_VI_TRI C_VI_TRI { get; set; }
        public virtual C_PHAN_LOAI_DAT C_PHAN_LOAI_DAT { get; set; }
        public virtual ICollection<CH_FORM_NHAP_COT> CH_FORM_NHAP_COT { get; set; }
        public virtual ICollection<CH_BANG_GIA_COT> CH_BANG_GIA_COT { get; set; }
        public virtual ICollection<CH_BANG_GIA_HANG_DULIEU> CH_BANG_GIA_HANG_DULIEU { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_CAUHINH> D_DULIEU_BANGGIA_CAUHINH { get; set; }
    }
}
