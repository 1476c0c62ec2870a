/*
 * Entity Framework entity for one detail row under D_BANGGIA_QUYETDINH, with an int key, several
 * nullable lookup ids, three decimal amounts and a location code. It holds references to four
 * related rows.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_DULIEU_BANGGIA_DAT
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> PHANVUNG_KINHTE_ID { get; set; }
        public Nullable<int> LOAI_DOTHI_ID { get; set; }
        public Nullable<int> LOAI_XA_ID { get; set; }
        /// <summary>
        /// GIA_TOI_DA, GIA_TOI_THIEU and GIA are independent nullable decimals, and the class
        /// relates them in no way.
        /// </summary>
        public Nullable<decimal> GIA_TOI_DA { get; set; }
        public Nullable<decimal> GIA_TOI_THIEU { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<int> LOAI_DAT_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public Nullable<int> KHUVUC_HANHCHINH_ID { get; set; }
        public Nullable<int> DONVI_HANHCHINH_ID { get; set; }
        /// <summary>
        /// VI_TRI_ID has no navigation property in this class, so reaching a C_VI_TRI row through
        /// it takes a separate lookup.
        /// </summary>
        public Nullable<int> VI_TRI_ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<decimal> GIA { get; set; }
    
        public virtual C_LOAI_DOTHI C_LOAI_DOTHI { get; set; }
        public virtual C_PHANVUNG_KINHTE C_PHANVUNG_KINHTE { get; set; }
        public virtual C_PHAN_LOAI_DAT_KG C_PHAN_LOAI_DAT_KG { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
