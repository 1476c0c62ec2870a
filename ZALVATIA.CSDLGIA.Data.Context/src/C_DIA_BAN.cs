/*
 * Holds one record keyed by the string MA_DIA_BAN rather than an int, with codes, a nullable CAP
 * value, two nullable dates and a required RECORD_STATUS flag. It links to its own type through
 * C_DIA_BAN1 and C_DIA_BAN2, and to many related record types through collections. Several of
 * those collections come in three parallel sets: one with no suffix, one suffixed 1 and one
 * suffixed 2. The constructor fills every collection with an empty HashSet, so code can add to any
 * of them on a new instance without a null check.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public partial class C_DIA_BAN
    {
        /// <summary>
        /// All 23 collection properties are set here, including the suffixed copies; a collection
        /// property added to the class but left out of this list would start null.
        /// </summary>
        public C_DIA_BAN()
        {
            C_DIA_BAN1 = new HashSet<C_DIA_BAN>();
            this.C_LOAI_GIA_TINH = new HashSet<C_LOAI_GIA_TINH>();
            this.KHUVUC_DD_DIABAN = new HashSet<KHUVUC_DD_DIABAN>();
            this.C_DON_VI = new HashSet<C_DON_VI>();
            this.D_DULIEU_BANGGIA_GDBDS = new HashSet<D_DULIEU_BANGGIA_GDBDS>();
            D_DULIEU_BANGGIA_GDBDS1 = new HashSet<D_DULIEU_BANGGIA_GDBDS>();
            D_DULIEU_BANGGIA_GDBDS2 = new HashSet<D_DULIEU_BANGGIA_GDBDS>();
            this.HOSO_VANBAN = new HashSet<HOSO_VANBAN>();
            this.C_DONVI_CONGTAC = new HashSet<C_DONVI_CONGTAC>();
            this.D_DULIEU_BANGGIA_GDTTTT = new HashSet<D_DULIEU_BANGGIA_GDTTTT>();
            D_DULIEU_BANGGIA_GDTTTT1 = new HashSet<D_DULIEU_BANGGIA_GDTTTT>();
            D_DULIEU_BANGGIA_GDTTTT2 = new HashSet<D_DULIEU_BANGGIA_GDTTTT>();
            this.CH_FORM_NHAP = new HashSet<CH_FORM_NHAP>();
            CH_FORM_NHAP1 = new HashSet<CH_FORM_NHAP>();
            CH_FORM_NHAP2 = new HashSet<CH_FORM_NHAP>();
            this.CH_BANG_GIA = new HashSet<CH_BANG_GIA>();
            CH_BANG_GIA1 = new HashSet<CH_BANG_GIA>();
            CH_BANG_GIA2 = new HashSet<CH_BANG_GIA>();
            this.C_CAUHINH_DANHMUC = new HashSet<C_CAUHINH_DANHMUC>();
            this.D_BANGGIA_QUYETDINH = new HashSet<D_BANGGIA_QUYETDINH>();
            this.D_DULIEU_BANGGIA_TDG_NDBDS = new HashSet<D_DULIEU_BANGGIA_TDG_NDBDS>();
            D_DULIEU_BANGGIA_TDG_NDBDS1 = new HashSet<D_DULIEU_BANGGIA_TDG_NDBDS>();
            D_DULIEU_BANGGIA_TDG_NDBDS2 = new HashSet<D_DULIEU_BANGGIA_TDG_NDBDS>();
        }

        public string MA_DIA_BAN { get; set; }
        public string TEN_DIA_BAN { get; set; }
        public string MA_DIA_BAN_CHA { get; set; }
        /// <summary>
        /// CAP is a nullable decimal rather than an int, so it can hold fractional values as well
        /// as null.
        /// </summary>
        public Nullable<decimal> CAP { get; set; }
        public string MA_PHAN_CAP { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public Nullable<System.DateTime> AP_DUNG_TU_NGAY { get; set; }
        public Nullable<System.DateTime> AP_DUNG_DEN_NGAY { get; set; }
        /// <summary>
        /// RECORD_STATUS is a non-nullable bool, so a new instance reads false until set; unlike
        /// the nullable fields, it cannot express an unknown value.
        /// </summary>
        public bool RECORD_STATUS { get; set; }
        /// <summary>
        /// CH_BANG_GIA_ID is a nullable int held separately from the three CH_BANG_GIA collections
        /// below.
        /// </summary>
        public Nullable<int> CH_BANG_GIA_ID { get; set; }
    
        /// <summary>
        /// C_DIA_BAN1 is a collection and C_DIA_BAN2 a single reference of this same type, so
        /// instances can link in both directions; this class keeps neither in step with
        /// MA_DIA_BAN_CHA.
        /// </summary>
        public virtual ICollection<C_DIA_BAN> C_DIA_BAN1 { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN2 { get; set; }
        public virtual ICollection<C_LOAI_GIA_TINH> C_LOAI_GIA_TINH { get; set; }
        public virtual ICollection<KHUVUC_DD_DIABAN> KHUVUC_DD_DIABAN { get; set; }
        public virtual ICollection<C_DON_VI> C_DON_VI { get; set; }
        /// <summary>
        /// Each suffixed set is a separate HashSet of the same type, so adding a row to one does
        /// not add it to the others.
        /// </summary>
        public virtual ICollection<D_DULIEU_BANGGIA_GDBDS> D_DULIEU_BANGGIA_GDBDS { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_GDBDS> D_DULIEU_BANGGIA_GDBDS1 { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_GDBDS> D_DULIEU_BANGGIA_GDBDS2 { get; set; }
        public virtual ICollection<HOSO_VANBAN> HOSO_VANBAN { get; set; }
        public virtual ICollection<C_DONVI_CONGTAC> C_DONVI_CONGTAC { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_GDTTTT> D_DULIEU_BANGGIA_GDTTTT { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_GDTTTT> D_DULIEU_BANGGIA_GDTTTT1 { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_GDTTTT> D_DULIEU_BANGGIA_GDTTTT2 { get; set; }
        public virtual ICollection<CH_FORM_NHAP> CH_FORM_NHAP { get; set; }
        public virtual ICollection<CH_FORM_NHAP> CH_FORM_NHAP1 { get; set; }
        public virtual ICollection<CH_FORM_NHAP> CH_FORM_NHAP2 { get; set; }
        public virtual ICollection<CH_BANG_GIA> CH_BANG_GIA { get; set; }
        public virtual ICollection<CH_BANG_GIA> CH_BANG_GIA1 { get; set; }
        public virtual ICollection<CH_BANG_GIA> CH_BANG_GIA2 { get; set; }
        public virtual ICollection<C_CAUHINH_DANHMUC> C_CAUHINH_DANHMUC { get; set; }
        public virtual ICollection<D_BANGGIA_QUYETDINH> D_BANGGIA_QUYETDINH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG_NDBDS> D_DULIEU_BANGGIA_TDG_NDBDS { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG_NDBDS> D_DULIEU_BANGGIA_TDG_NDBDS1 { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG_NDBDS> D_DULIEU_BANGGIA_TDG_NDBDS2 { get; set; }
    }
}
