/*
 * Describes one input form with codes, service type, area codes and flags. It references a service
 * type and three C_DIA_BAN records, and holds collections of the tables and column links built on
 * it.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;

    public class CH_FORM_NHAP
    {
        /// <summary>
        /// Both collections are set to empty HashSets, so a new form can take tables and columns at
        /// once.
        /// </summary>
        public CH_FORM_NHAP()
        {
            this.CH_BANG_GIA = new HashSet<CH_BANG_GIA>();
            this.CH_FORM_NHAP_COT = new HashSet<CH_FORM_NHAP_COT>();
        }

        public int FORM_NHAP_ID { get; set; }
        public string MA_FORM_NHAP { get; set; }
        public string TEN_FORM_NHAP { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public Nullable<System.Guid> NHOM_BANG_GIA_ID { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        /// <summary>
        /// LA_KHUNG_GIA is a nullable bool, so it has three states: true, false and not set.
        /// </summary>
        public Nullable<bool> LA_KHUNG_GIA { get; set; }
        public Nullable<int> THEO_LOAI_GIA { get; set; }
        public string MO_TA { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN1 { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN2 { get; set; }
        public virtual ICollection<CH_BANG_GIA> CH_BANG_GIA { get; set; }
        public virtual ICollection<CH_FORM_NHAP_COT> CH_FORM_NHAP_COT { get; set; }
    }
}
