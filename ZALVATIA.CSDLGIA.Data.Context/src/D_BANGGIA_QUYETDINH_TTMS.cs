/*
 * Entity Framework entity for a detail record under D_BANGGIA_QUYETDINH, holding names, dates, a
 * type int and two decimal amounts. Files attach to it through a collection that the constructor
 * creates empty.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_BANGGIA_QUYETDINH_TTMS
    {
        public D_BANGGIA_QUYETDINH_TTMS()
        {
            this.D_BANGGIA_FILE = new HashSet<D_BANGGIA_FILE>();
        }
    
        public int BANGGIA_QUYETDINH_TTMS_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public string TEN_NHA_THAU { get; set; }
        /// <summary>
        /// This is stored as a nullable int, and the class defines no set of allowed values.
        /// </summary>
        public Nullable<int> HINH_THUC_LCNT { get; set; }
        public string TEN_DU_AN { get; set; }
        public Nullable<System.DateTime> NGAY_DAU_THAU { get; set; }
        public Nullable<System.DateTime> NGAY_DUYET_KQ { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<int> LOAI_TAI_SAN_ID { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> DON_VI_TTMS_ID { get; set; }
        public string TEN_GOI_THAU { get; set; }
        /// <summary>
        /// Both amounts are nullable decimals, so arithmetic on them is lifted. For example,
        /// GIA_GOI_THAU = 500 and GIA_TRUNG_THAU = null give GIA_GOI_THAU - GIA_TRUNG_THAU = null,
        /// not 500.
        /// </summary>
        public Nullable<decimal> GIA_GOI_THAU { get; set; }
        public Nullable<decimal> GIA_TRUNG_THAU { get; set; }
    
        public virtual C_DON_VI C_DON_VI { get; set; }
        public virtual C_LOAI_TAI_SAN C_LOAI_TAI_SAN { get; set; }
        public virtual ICollection<D_BANGGIA_FILE> D_BANGGIA_FILE { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
