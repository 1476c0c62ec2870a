/*
 * Entity Framework entity for a detail record under D_BANGGIA_QUYETDINH, with its own int key, a
 * nullable BANGGIA_QUYETDINH_ID, dates, period and location fields, and text. It owns files and
 * three kinds of detail rows through collections that the constructor creates empty. It also
 * refers to a unit, an area and a THEODOIGIA_DOANHNGHIEP row.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_BANGGIA_QUYETDINH_TDG
    {
        public D_BANGGIA_QUYETDINH_TDG()
        {
            this.D_BANGGIA_FILE = new HashSet<D_BANGGIA_FILE>();
            this.D_DULIEU_BANGGIA_TDG = new HashSet<D_DULIEU_BANGGIA_TDG>();
            this.D_DULIEU_BANGGIA_TDG_NDBDS = new HashSet<D_DULIEU_BANGGIA_TDG_NDBDS>();
            this.D_DULIEU_BANGGIA_TDG_TAISAN = new HashSet<D_DULIEU_BANGGIA_TDG_TAISAN>();
        }
    
        public int BANGGIA_QUYETDINH_TDG_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> LOAI_TAI_SAN_ID { get; set; }
        public Nullable<System.DateTime> THOIDIEM_THAMDINH { get; set; }
        public string MUC_DICH_TDG { get; set; }
        /// <summary>
        /// THOI_HAN_TDG is a decimal, so it can hold fractional values such as 1.5.
        /// </summary>
        public Nullable<decimal> THOI_HAN_TDG { get; set; }
        public string SO_VAN_BAN_TDG { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> DON_VI_TD_ID { get; set; }
        /// <summary>
        /// These location codes repeat the ones on D_BANGGIA_QUYETDINH, but nothing copies them
        /// from the parent, so the two can differ unless code sets both.
        /// </summary>
        public string MA_DIA_BAN { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string TEN_DIA_BAN { get; set; }
        public string TEN_DOANH_NGHIEP { get; set; }
        /// <summary>
        /// UPDATED_BY and USER_NAME are strings, while NGUOI_TAO is an int, so user identity is
        /// held here in two forms.
        /// </summary>
        public string UPDATED_BY { get; set; }
        public string USER_NAME { get; set; }
        public Nullable<System.DateTime> NGAY_BDAU_THUC_HIEN { get; set; }
        public Nullable<System.DateTime> NGAY_GUI { get; set; }
        public Nullable<System.DateTime> NGAY_DUYET { get; set; }
        /// <summary>
        /// QUY and NAM repeat the parent record's period fields with no link between them and no
        /// range check.
        /// </summary>
        public Nullable<int> QUY { get; set; }
        public Nullable<int> NAM { get; set; }
    
        public virtual C_DON_VI C_DON_VI { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual THEODOIGIA_DOANHNGHIEP THEODOIGIA_DOANHNGHIEP { get; set; }
        public virtual ICollection<D_BANGGIA_FILE> D_BANGGIA_FILE { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG> D_DULIEU_BANGGIA_TDG { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG_NDBDS> D_DULIEU_BANGGIA_TDG_NDBDS { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG_TAISAN> D_DULIEU_BANGGIA_TDG_TAISAN { get; set; }
    
    }
}
