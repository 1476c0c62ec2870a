/*
 * Entity Framework entity at the center of this model: one int-keyed record with validity dates,
 * status, location codes, period fields and references to user, area, enterprise, unit, field and
 * service rows. Most of its weight lies in child collections, one per kind of detail row, so
 * reading a record's details goes through these navigations. Every collection is created empty in
 * the constructor and declared virtual, which lets Entity Framework supply lazy-loading proxies
 * when that is enabled; touching one on a tracked proxy may then issue a query.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_BANGGIA_QUYETDINH
    {
        /// <summary>
        /// Each collection starts as an empty HashSet, so code can add detail rows to a new record
        /// without null checks. For element types shown here, which don't override Equals, adding
        /// the same instance twice keeps one copy.
        /// </summary>
        public D_BANGGIA_QUYETDINH()
        {
            this.C_THONGBAO_HETHONG = new HashSet<C_THONGBAO_HETHONG>();
            this.D_BANGGIA_FILE = new HashSet<D_BANGGIA_FILE>();
            this.D_BANGGIA_QUYETDINH_CHBANGGIA = new HashSet<D_BANGGIA_QUYETDINH_CHBANGGIA>();
            // This holds rows of this same class, and D_BANGGIA_QUYETDINH2 further down is a
            // single reference of the same type, so records can link to one another within one
            // table.
            this.D_BANGGIA_QUYETDINH1 = new HashSet<D_BANGGIA_QUYETDINH>();
            this.D_BANGGIA_QUYETDINH_TTMS = new HashSet<D_BANGGIA_QUYETDINH_TTMS>();
            this.D_DULIEU_BANGGIA_CAUHINH = new HashSet<D_DULIEU_BANGGIA_CAUHINH>();
            this.D_DULIEU_BANGGIA_CTKCHT = new HashSet<D_DULIEU_BANGGIA_CTKCHT>();
            this.D_DULIEU_BANGGIA_DAT = new HashSet<D_DULIEU_BANGGIA_DAT>();
            this.D_DULIEU_BANGGIA_DGQSDD = new HashSet<D_DULIEU_BANGGIA_DGQSDD>();
            this.D_DULIEU_BANGGIA_DVK = new HashSet<D_DULIEU_BANGGIA_DVK>();
            this.D_DULIEU_BANGGIA_GDDT = new HashSet<D_DULIEU_BANGGIA_GDDT>();
            this.D_DULIEU_BANGGIA_HHDV = new HashSet<D_DULIEU_BANGGIA_HHDV>();
            this.D_DULIEU_BANGGIA_HHDVKHAC = new HashSet<D_DULIEU_BANGGIA_HHDVKHAC>();
            this.D_DULIEU_BANGGIA_KGTDMN = new HashSet<D_DULIEU_BANGGIA_KGTDMN>();
            this.D_DULIEU_BANGGIA_KGTNOXH = new HashSet<D_DULIEU_BANGGIA_KGTNOXH>();
            this.D_DULIEU_BANGGIA_NSSH = new HashSet<D_DULIEU_BANGGIA_NSSH>();
            this.D_DULIEU_BANGGIA_SPDV = new HashSet<D_DULIEU_BANGGIA_SPDV>();
            this.D_DULIEU_BANGGIA_SPDVTL_KHAC = new HashSet<D_DULIEU_BANGGIA_SPDVTL_KHAC>();
            this.D_DULIEU_BANGGIA_SPDVTL_LUA = new HashSet<D_DULIEU_BANGGIA_SPDVTL_LUA>();
            this.D_DULIEU_BANGGIA_TDG = new HashSet<D_DULIEU_BANGGIA_TDG>();
            this.D_DULIEU_BANGGIA_TDG_TAISAN = new HashSet<D_DULIEU_BANGGIA_TDG_TAISAN>();
            this.D_DULIEU_BANGGIA_TDMN = new HashSet<D_DULIEU_BANGGIA_TDMN>();
            this.D_DULIEU_BANGGIA_TGX = new HashSet<D_DULIEU_BANGGIA_TGX>();
            this.D_DULIEU_BANGGIA_THAU = new HashSet<D_DULIEU_BANGGIA_THAU>();
            this.D_DULIEU_BANGGIA_TNOXH = new HashSet<D_DULIEU_BANGGIA_TNOXH>();
            this.D_DULIEU_BANGGIA_TSVH = new HashSet<D_DULIEU_BANGGIA_TSVH>();
            this.D_DULIEU_BANGGIA_TTMS = new HashSet<D_DULIEU_BANGGIA_TTMS>();
            this.D_DULIEU_BANGGIA_VLXD = new HashSet<D_DULIEU_BANGGIA_VLXD>();
            this.D_DULIEU_BANGGIA_XLVCR = new HashSet<D_DULIEU_BANGGIA_XLVCR>();
            // There are two collections of D_QUYETDINH_CONGBO because that type links to this one
            // through two different references. Each collection follows only one of them, so
            // adding to the wrong one links the row the wrong way.
            this.D_QUYETDINH_CONGBO = new HashSet<D_QUYETDINH_CONGBO>();
            this.D_QUYETDINH_CONGBO1 = new HashSet<D_QUYETDINH_CONGBO>();
            this.HI_BANGGIA_QUYETDINH = new HashSet<HI_BANGGIA_QUYETDINH>();
            this.D_BANGGIA_QUYETDINH_NSSH = new HashSet<D_BANGGIA_QUYETDINH_NSSH>();
            this.D_DULIEU_BANGGIA_DTBH = new HashSet<D_DULIEU_BANGGIA_DTBH>();
            this.D_DULIEU_BANGGIA_TDG_NDBDS = new HashSet<D_DULIEU_BANGGIA_TDG_NDBDS>();
            this.D_BANGGIA_QUYETDINH_TDG = new HashSet<D_BANGGIA_QUYETDINH_TDG>();
        }
    
        /// <summary>
        /// This is the int key. D_BANGGIA_FILE, the TDG and TTMS records, and several detail rows
        /// carry a nullable BANGGIA_QUYETDINH_ID beside their D_BANGGIA_QUYETDINH reference.
        /// </summary>
        public int BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>
        /// Both ends of the validity range are nullable, and the class doesn't check their order.
        /// Handle null before comparing: with HIEU_LUC_TU null, HIEU_LUC_TU &lt; HIEU_LUC_DEN is
        /// false, and so is the reverse.
        /// </summary>
        public Nullable<System.DateTime> HIEU_LUC_TU { get; set; }
        public Nullable<System.DateTime> HIEU_LUC_DEN { get; set; }
        public Nullable<int> LOAI_QUYET_DINH { get; set; }
        public Nullable<int> QUYETDINH_TTBS { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public string SO_QUYET_DINH { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        /// <summary>
        /// Location appears both as MA_DIA_BAN and as the split MA_TINH, MA_HUYEN and MA_XA codes
        /// below, plus TEN_DIA_BAN text. The class keeps none of these in step, so code that
        /// changes one must set the rest.
        /// </summary>
        public string MA_DIA_BAN { get; set; }
        public Nullable<int> DON_VI_ID { get; set; }
        /// <summary>
        /// This is a nullable int, distinct from isCapNhat near the end of the class; the two are
        /// read and written independently.
        /// </summary>
        public Nullable<int> IS_CAPNHAT_HESO { get; set; }
        public Nullable<int> DOANH_NGHIEP_ID { get; set; }
        public Nullable<int> NGUON_THONG_TIN_ID { get; set; }
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        public string MA_LOAI_GIA { get; set; }
        public Nullable<System.DateTime> NGAY_GUI { get; set; }
        public Nullable<System.DateTime> NGAY_DUYET { get; set; }
        /// <summary>
        /// QUY and NAM are plain nullable ints, and the class applies no range check to either.
        /// </summary>
        public Nullable<int> QUY { get; set; }
        public Nullable<int> NAM { get; set; }
        /// <summary>
        /// As a nullable bool this has three states: true, false and unset. A test written as ==
        /// true treats unset the same as false.
        /// </summary>
        public Nullable<bool> TRANG_THAI_CONG_KHAI { get; set; }
        public Nullable<int> LOAI_TAI_SAN_ID { get; set; }
        public Nullable<bool> IS_DON_VI_NHAP { get; set; }
        public Nullable<int> TRANG_THAI_TRUYEN_NHAN { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string TEN_DIA_BAN { get; set; }
        public string TEN_DOANH_NGHIEP { get; set; }
        /// <summary>
        /// This start and end pair are nullable dates, and no ordering between them is enforced
        /// here.
        /// </summary>
        public Nullable<System.DateTime> NGAY_BDAU_TINH_GIA { get; set; }
        public Nullable<System.DateTime> NGAY_KTHUC_TINH_GIA { get; set; }
        public Nullable<int> isCapNhat { get; set; }
    
        /// <summary>
        /// These are single virtual references. Each stays null until it is loaded eagerly, filled
        /// by lazy loading, or assigned.
        /// </summary>
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual C_DOANH_NGHIEP C_DOANH_NGHIEP { get; set; }
        public virtual C_DON_VI C_DON_VI { get; set; }
        public virtual C_LINHVUC_CHUYENNGANH C_LINHVUC_CHUYENNGANH { get; set; }
        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
        public virtual ICollection<C_THONGBAO_HETHONG> C_THONGBAO_HETHONG { get; set; }
        public virtual ICollection<D_BANGGIA_FILE> D_BANGGIA_FILE { get; set; }
        /// <summary>
        /// Link rows with a Guid key, each naming this record and one CH_BANG_GIA row. Many link
        /// rows may name the same CH_BANG_GIA, so one CH_BANG_GIA can be tied to many records.
        /// </summary>
        public virtual ICollection<D_BANGGIA_QUYETDINH_CHBANGGIA> D_BANGGIA_QUYETDINH_CHBANGGIA { get; set; }
        public virtual ICollection<D_BANGGIA_QUYETDINH> D_BANGGIA_QUYETDINH1 { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH2 { get; set; }
        /// <summary>
        /// D_BANGGIA_QUYETDINH_TTMS rows carry BANGGIA_QUYETDINH_ID and a reference back here. A
        /// D_BANGGIA_FILE can hang off this record directly or off one of those rows.
        /// </summary>
        public virtual ICollection<D_BANGGIA_QUYETDINH_TTMS> D_BANGGIA_QUYETDINH_TTMS { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_CAUHINH> D_DULIEU_BANGGIA_CAUHINH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_CTKCHT> D_DULIEU_BANGGIA_CTKCHT { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_DAT> D_DULIEU_BANGGIA_DAT { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_DGQSDD> D_DULIEU_BANGGIA_DGQSDD { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_DVK> D_DULIEU_BANGGIA_DVK { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_GDDT> D_DULIEU_BANGGIA_GDDT { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_HHDV> D_DULIEU_BANGGIA_HHDV { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_HHDVKHAC> D_DULIEU_BANGGIA_HHDVKHAC { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_KGTDMN> D_DULIEU_BANGGIA_KGTDMN { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_KGTNOXH> D_DULIEU_BANGGIA_KGTNOXH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_NSSH> D_DULIEU_BANGGIA_NSSH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_SPDV> D_DULIEU_BANGGIA_SPDV { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_SPDVTL_KHAC> D_DULIEU_BANGGIA_SPDVTL_KHAC { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_SPDVTL_LUA> D_DULIEU_BANGGIA_SPDVTL_LUA { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG> D_DULIEU_BANGGIA_TDG { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG_TAISAN> D_DULIEU_BANGGIA_TDG_TAISAN { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDMN> D_DULIEU_BANGGIA_TDMN { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TGX> D_DULIEU_BANGGIA_TGX { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_THAU> D_DULIEU_BANGGIA_THAU { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TNOXH> D_DULIEU_BANGGIA_TNOXH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TSVH> D_DULIEU_BANGGIA_TSVH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TTMS> D_DULIEU_BANGGIA_TTMS { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_VLXD> D_DULIEU_BANGGIA_VLXD { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_XLVCR> D_DULIEU_BANGGIA_XLVCR { get; set; }
        public virtual ICollection<D_QUYETDINH_CONGBO> D_QUYETDINH_CONGBO { get; set; }
        public virtual ICollection<D_QUYETDINH_CONGBO> D_QUYETDINH_CONGBO1 { get; set; }
        public virtual ICollection<HI_BANGGIA_QUYETDINH> HI_BANGGIA_QUYETDINH { get; set; }
        public virtual ICollection<D_BANGGIA_QUYETDINH_NSSH> D_BANGGIA_QUYETDINH_NSSH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_DTBH> D_DULIEU_BANGGIA_DTBH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG_NDBDS> D_DULIEU_BANGGIA_TDG_NDBDS { get; set; }

        /// <summary>
        /// D_BANGGIA_QUYETDINH_TDG rows point back here through their BANGGIA_QUYETDINH_ID and
        /// D_BANGGIA_QUYETDINH reference.
        /// </summary>
        public virtual ICollection<D_BANGGIA_QUYETDINH_TDG> D_BANGGIA_QUYETDINH_TDG { get; set; }
    }
}
