/*
 * Holds one user account: Identity-style sign-in fields such as password hash, security stamp,
 * lockout and two-factor flags, profile and status fields, date and user-id audit columns, and
 * navigation properties to many related record types. Every collection property is created as an
 * empty HashSet in the constructor, while the two single references, C_DON_VI and C_DOANH_NGHIEP,
 * start null. Setting an id property does not set any reference property, or the reverse, and
 * nothing here updates the other side of a two-way link.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using ZALVATIA.Utils.Repository.Audit;
    using System;
    using System.Collections.Generic;
    
    public partial class ASPNETUSER : ZALVATIA.Utils.Repository.Audit.IIdentifier<int>
    {

        /// <summary>
        /// Each HashSet is a separate empty set, so adding the same object twice to one set keeps a
        /// single copy, judged by the element type's Equals and GetHashCode; a public setter can
        /// still replace any set later, including with null.
        /// </summary>
        public ASPNETUSER()
        {
            // C_CAP_CONG_TRINH and C_CAP_CONG_TRINH1 are distinct sets of the same type; an item
            // placed in one is not in the other unless added there too.
            this.C_CAP_CONG_TRINH = new HashSet<C_CAP_CONG_TRINH>();
            this.C_CAP_CONG_TRINH1 = new HashSet<C_CAP_CONG_TRINH>();
            this.C_KIEU_LOAI = new HashSet<C_KIEU_LOAI>();
            this.AUDITLOGS = new HashSet<AUDITLOG>();
            // The same holds for the BC_TINHHINH_GIACA_TT pair: two independent sets of one
            // element type.
            this.BC_TINHHINH_GIACA_TT = new HashSet<BC_TINHHINH_GIACA_TT>();
            this.BC_TINHHINH_GIACA_TT1 = new HashSet<BC_TINHHINH_GIACA_TT>();
            this.C_BAC_HANG = new HashSet<C_BAC_HANG>();
            this.C_CAN_BO = new HashSet<C_CAN_BO>();
            this.C_CU_LY = new HashSet<C_CU_LY>();
            this.C_DICHVU_KHAMCHUABENH = new HashSet<C_DICHVU_KHAMCHUABENH>();
            this.C_DINHMUC_SUDUNG = new HashSet<C_DINHMUC_SUDUNG>();
            this.C_DONVI_CONGTAC = new HashSet<C_DONVI_CONGTAC>();
            this.C_GIA_DAT = new HashSet<C_GIA_DAT>();
            this.C_HINHTHUC_DAUTHAU = new HashSet<C_HINHTHUC_DAUTHAU>();
            this.C_LICHSU = new HashSet<C_LICHSU>();
            this.C_LOAI_DOTHI = new HashSet<C_LOAI_DOTHI>();
            this.C_LOAI_DUONG = new HashSet<C_LOAI_DUONG>();
            this.C_LOAI_TAI_SAN = new HashSet<C_LOAI_TAI_SAN>();
            this.C_LOAI_XA = new HashSet<C_LOAI_XA>();
            this.C_MUCDICH_SUDUNG = new HashSet<C_MUCDICH_SUDUNG>();
            this.C_NHAN_HIEU = new HashSet<C_NHAN_HIEU>();
            this.C_NHOM_BANG_GIA = new HashSet<C_NHOM_BANG_GIA>();
            this.C_NHOM_TAI_SAN = new HashSet<C_NHOM_TAI_SAN>();
            this.C_PHAN_LOAI_DAT_KG = new HashSet<C_PHAN_LOAI_DAT_KG>();
            this.C_PHANVUNG_KINHTE = new HashSet<C_PHANVUNG_KINHTE>();
            this.C_PHUONGTHUC_THUCHIEN = new HashSet<C_PHUONGTHUC_THUCHIEN>();
            this.C_THOIGIAN_SUDUNG = new HashSet<C_THOIGIAN_SUDUNG>();
            this.CTKC_C_LOAI_CONGTRINH = new HashSet<CTKC_C_LOAI_CONGTRINH>();
            this.D_DULIEU_BANGGIA_GDBDS = new HashSet<D_DULIEU_BANGGIA_GDBDS>();
            this.DAT_C_NHOM = new HashSet<DAT_C_NHOM>();
            this.HI_BANGGIA_QUYETDINH = new HashSet<HI_BANGGIA_QUYETDINH>();
            this.HOSO_VANBAN = new HashSet<HOSO_VANBAN>();
            this.HOSO_VANBAN_QLNN = new HashSet<HOSO_VANBAN_QLNN>();
            this.TAILIEU_HDSD = new HashSet<TAILIEU_HDSD>();
            this.TDG_C_PHUONGPHAP = new HashSet<TDG_C_PHUONGPHAP>();
            this.USERLOGINS = new HashSet<USERLOGIN>();
            // PERMISSIONS and ASPNETROLES mirror the PERMISSIONS and ASPNETUSERS sets on
            // ASPNETROLE; adding a role here does not put this user into that role's ASPNETUSERS
            // set, so in-memory code that reads both sides must add to each.
            this.PERMISSIONS = new HashSet<PERMISSION>();
            this.ASPNETROLES = new HashSet<ASPNETROLE>();
            this.D_DULIEU_BANGGIA_GDTTTT = new HashSet<D_DULIEU_BANGGIA_GDTTTT>();
            this.TDG_C_DONVI_YEUCAU = new HashSet<TDG_C_DONVI_YEUCAU>();
            this.C_LINHVUC_CTKC = new HashSet<C_LINHVUC_CTKC>();
            this.C_PHANLOAI_RUNG = new HashSet<C_PHANLOAI_RUNG>();
            this.C_TRANGTHAI_RUNG = new HashSet<C_TRANGTHAI_RUNG>();
            this.C_TUOI_RUNG = new HashSet<C_TUOI_RUNG>();
            this.HOSO_C_COQUAN_BANHANH = new HashSet<HOSO_C_COQUAN_BANHANH>();
            this.HOSO_C_LOAI = new HashSet<HOSO_C_LOAI>();
            this.C_DOANHNGHIEP_BDS = new HashSet<C_DOANHNGHIEP_BDS>();
            this.C_PHAN_LOAI_DAT = new HashSet<C_PHAN_LOAI_DAT>();
            this.C_VI_TRI = new HashSet<C_VI_TRI>();
            this.C_DANHMUC = new HashSet<C_DANHMUC>();
            this.C_LINH_VUC = new HashSet<C_LINH_VUC>();
            this.C_LOAI_CONG_TRINH = new HashSet<C_LOAI_CONG_TRINH>();
            this.C_DICHVU_CONGICH = new HashSet<C_DICHVU_CONGICH>();
            this.D_DULIEU_BANGGIA_CTKCHT = new HashSet<D_DULIEU_BANGGIA_CTKCHT>();
            this.C_LOAI_BAT_DONG_SAN = new HashSet<C_LOAI_BAT_DONG_SAN>();
            this.C_DOITUONG_SUDUNG = new HashSet<C_DOITUONG_SUDUNG>();
            this.C_LOAI_RUNG = new HashSet<C_LOAI_RUNG>();
            this.C_LOAI_HANG_HOA_DK_KK = new HashSet<C_LOAI_HANG_HOA_DK_KK>();
            this.C_HANG_HOA_DK_KK = new HashSet<C_HANG_HOA_DK_KK>();
            this.C_LOAI_TAI_SAN_TDG = new HashSet<C_LOAI_TAI_SAN_TDG>();
            this.C_HANG_HOA_NN_DG = new HashSet<C_HANG_HOA_NN_DG>();
            this.C_PHAN_LOAI_GIA = new HashSet<C_PHAN_LOAI_GIA>();
            this.CH_CONGKHAI_TUDONG = new HashSet<CH_CONGKHAI_TUDONG>();
            this.D_BANGGIA_QUYETDINH = new HashSet<D_BANGGIA_QUYETDINH>();
            this.C_DON_VI_TINH = new HashSet<C_DON_VI_TINH>();
        }

        /// <summary>
        /// A new instance has Id 0 until a value is assigned.
        /// </summary>
        public int Id { get; set; }
        public string Hometown { get; set; }
        public string FullName { get; set; }
        public Nullable<System.DateTime> DateOfBirth { get; set; }
        /// <summary>
        /// The deleted, created and updated audit values are all nullable; unlike ASPNETROLE, there
        /// is no CreatedUserId here, only CreatedDate.
        /// </summary>
        public Nullable<int> DeletedUserId { get; set; }
        public Nullable<System.DateTime> DeletedDate { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<int> LastUpdatedUserId { get; set; }
        public Nullable<System.DateTime> LastUpdatedDate { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable&lt;bool&gt; has three states: with EmailConfirmed null, EmailConfirmed == true
        /// is false, GetValueOrDefault() gives false, and EmailConfirmed.Value throws
        /// InvalidOperationException; the same holds for PhoneNumberConfirmed, TwoFactorEnabled and
        /// LockoutEnabled.
        /// </summary>
        public Nullable<bool> EmailConfirmed { get; set; }
        /// <summary>
        /// SQLPasswordHasher.VerifyHashedPassword accepts a value either in the base Identity
        /// format or as three parts split on '|', and reports SuccessRehashNeeded when a three-part
        /// value matches.
        /// </summary>
        public string PasswordHash { get; set; }
        public string SecurityStamp { get; set; }
        public string PhoneNumber { get; set; }
        public Nullable<bool> PhoneNumberConfirmed { get; set; }
        public Nullable<bool> TwoFactorEnabled { get; set; }
        public Nullable<System.DateTime> LockoutEndDateUtc { get; set; }
        public Nullable<bool> LockoutEnabled { get; set; }
        /// <summary>
        /// Arithmetic on a null count stays null: with AccessFailedCount null, AccessFailedCount +
        /// 1 is null, so an increment has to start from GetValueOrDefault() to reach 1.
        /// </summary>
        public Nullable<int> AccessFailedCount { get; set; }
        /// <summary>
        /// UserName and LowerUserName are stored separately; this class never derives one from the
        /// other, so changing UserName leaves LowerUserName as it was.
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// DON_VI_ID and DON_VI_DANG_NHAP_LAN_CUOI are independent nullable ints, and neither is
        /// tied here to the C_DON_VI reference.
        /// </summary>
        public Nullable<int> DON_VI_ID { get; set; }
        public Nullable<int> DON_VI_DANG_NHAP_LAN_CUOI { get; set; }
        public string AVATAR { get; set; }
        public string OLD_PWD { get; set; }
        public string LowerUserName { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        /// <summary>
        /// Non-nullable, unlike the Nullable&lt;Guid&gt; ROWID on ASPNETROLE, so this one always
        /// holds some Guid value.
        /// </summary>
        public System.Guid ROWID { get; set; }

        /// <summary>
        /// CanBoId and DoanhNghiepId are plain nullable ints; assigning DoanhNghiepId does not load
        /// or set C_DOANH_NGHIEP.
        /// </summary>
        public Nullable<int> CanBoId { get; set; }
        public string NguoiTao { get; set; }
        public string ChucDanh { get; set; }
        public Nullable<int> DoanhNghiepId { get; set; }

        /// <summary>
        /// With lifted ==, two null Guid? values compare equal, so comparing a null KeyChangeCode
        /// or KeyActiveCode with a null supplied code gives true, while a non-null supplied code
        /// never equals a null stored one.
        /// </summary>
        public Nullable<System.Guid> KeyChangeCode { get; set; }
        public Nullable<System.Guid> KeyActiveCode { get; set; }

        public Nullable<int> LoaiTaiKhoan { get; set; }

        public Nullable<System.DateTime> ApprovedDate { get; set; }
        /// <summary>
        /// Virtual, like every navigation property in this class, so a derived class can override
        /// its getter and setter.
        /// </summary>
        public virtual ICollection<C_CAP_CONG_TRINH> C_CAP_CONG_TRINH { get; set; }
        public virtual ICollection<C_CAP_CONG_TRINH> C_CAP_CONG_TRINH1 { get; set; }
        public virtual ICollection<C_KIEU_LOAI> C_KIEU_LOAI { get; set; }
        /// <summary>
        /// A single reference that the constructor does not set, so it is null on a new instance.
        /// </summary>
        public virtual C_DON_VI C_DON_VI { get; set; }
        /// <summary>
        /// AUDITLOG holds the reverse reference, ASPNETUSER, plus a non-nullable LOGBYUSERID; these
        /// classes keep neither in step with this set.
        /// </summary>
        public virtual ICollection<AUDITLOG> AUDITLOGS { get; set; }
        public virtual ICollection<BC_TINHHINH_GIACA_TT> BC_TINHHINH_GIACA_TT { get; set; }
        public virtual ICollection<BC_TINHHINH_GIACA_TT> BC_TINHHINH_GIACA_TT1 { get; set; }
        public virtual ICollection<C_BAC_HANG> C_BAC_HANG { get; set; }
        public virtual ICollection<C_CAN_BO> C_CAN_BO { get; set; }
        public virtual ICollection<C_CU_LY> C_CU_LY { get; set; }
        public virtual ICollection<C_DICHVU_KHAMCHUABENH> C_DICHVU_KHAMCHUABENH { get; set; }
        public virtual ICollection<C_DINHMUC_SUDUNG> C_DINHMUC_SUDUNG { get; set; }
        public virtual ICollection<C_DONVI_CONGTAC> C_DONVI_CONGTAC { get; set; }
        public virtual ICollection<C_GIA_DAT> C_GIA_DAT { get; set; }
        public virtual ICollection<C_HINHTHUC_DAUTHAU> C_HINHTHUC_DAUTHAU { get; set; }
        public virtual ICollection<C_LICHSU> C_LICHSU { get; set; }
        public virtual ICollection<C_LOAI_DOTHI> C_LOAI_DOTHI { get; set; }
        public virtual ICollection<C_LOAI_DUONG> C_LOAI_DUONG { get; set; }
        public virtual ICollection<C_LOAI_TAI_SAN> C_LOAI_TAI_SAN { get; set; }
        public virtual ICollection<C_LOAI_XA> C_LOAI_XA { get; set; }
        public virtual ICollection<C_MUCDICH_SUDUNG> C_MUCDICH_SUDUNG { get; set; }
        public virtual ICollection<C_NHAN_HIEU> C_NHAN_HIEU { get; set; }
        public virtual ICollection<C_NHOM_BANG_GIA> C_NHOM_BANG_GIA { get; set; }
        public virtual ICollection<C_NHOM_TAI_SAN> C_NHOM_TAI_SAN { get; set; }
        public virtual ICollection<C_PHAN_LOAI_DAT_KG> C_PHAN_LOAI_DAT_KG { get; set; }
        public virtual ICollection<C_PHANVUNG_KINHTE> C_PHANVUNG_KINHTE { get; set; }
        public virtual ICollection<C_PHUONGTHUC_THUCHIEN> C_PHUONGTHUC_THUCHIEN { get; set; }
        public virtual ICollection<C_THOIGIAN_SUDUNG> C_THOIGIAN_SUDUNG { get; set; }
        public virtual ICollection<CTKC_C_LOAI_CONGTRINH> CTKC_C_LOAI_CONGTRINH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_GDBDS> D_DULIEU_BANGGIA_GDBDS { get; set; }
        public virtual ICollection<DAT_C_NHOM> DAT_C_NHOM { get; set; }
        public virtual ICollection<HI_BANGGIA_QUYETDINH> HI_BANGGIA_QUYETDINH { get; set; }
        public virtual ICollection<HOSO_VANBAN> HOSO_VANBAN { get; set; }
        public virtual ICollection<HOSO_VANBAN_QLNN> HOSO_VANBAN_QLNN { get; set; }
        public virtual ICollection<TAILIEU_HDSD> TAILIEU_HDSD { get; set; }
        public virtual ICollection<TDG_C_PHUONGPHAP> TDG_C_PHUONGPHAP { get; set; }
        public virtual ICollection<USERLOGIN> USERLOGINS { get; set; }
        public virtual ICollection<PERMISSION> PERMISSIONS { get; set; }
        public virtual ICollection<ASPNETROLE> ASPNETROLES { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_GDTTTT> D_DULIEU_BANGGIA_GDTTTT { get; set; }
        public virtual ICollection<TDG_C_DONVI_YEUCAU> TDG_C_DONVI_YEUCAU { get; set; }
        public virtual ICollection<C_LINHVUC_CTKC> C_LINHVUC_CTKC { get; set; }
        public virtual ICollection<C_PHANLOAI_RUNG> C_PHANLOAI_RUNG { get; set; }
        public virtual ICollection<C_TRANGTHAI_RUNG> C_TRANGTHAI_RUNG { get; set; }
        public virtual ICollection<C_TUOI_RUNG> C_TUOI_RUNG { get; set; }
        public virtual ICollection<HOSO_C_COQUAN_BANHANH> HOSO_C_COQUAN_BANHANH { get; set; }
        public virtual ICollection<HOSO_C_LOAI> HOSO_C_LOAI { get; set; }
        public virtual ICollection<C_DOANHNGHIEP_BDS> C_DOANHNGHIEP_BDS { get; set; }
        public virtual ICollection<C_PHAN_LOAI_DAT> C_PHAN_LOAI_DAT { get; set; }
        public virtual ICollection<C_VI_TRI> C_VI_TRI { get; set; }
        public virtual ICollection<C_DANHMUC> C_DANHMUC { get; set; }
        public virtual ICollection<C_LINH_VUC> C_LINH_VUC { get; set; }
        public virtual ICollection<C_LOAI_CONG_TRINH> C_LOAI_CONG_TRINH { get; set; }
        public virtual ICollection<C_DICHVU_CONGICH> C_DICHVU_CONGICH { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_CTKCHT> D_DULIEU_BANGGIA_CTKCHT { get; set; }
        public virtual ICollection<C_LOAI_BAT_DONG_SAN> C_LOAI_BAT_DONG_SAN { get; set; }
        public virtual ICollection<C_DOITUONG_SUDUNG> C_DOITUONG_SUDUNG { get; set; }
        public virtual ICollection<C_LOAI_RUNG> C_LOAI_RUNG { get; set; }
        public virtual ICollection<C_LOAI_HANG_HOA_DK_KK> C_LOAI_HANG_HOA_DK_KK { get; set; }
        /// <summary>
        /// Also a single reference left null by the constructor.
        /// </summary>
        public virtual C_DOANH_NGHIEP C_DOANH_NGHIEP { get; set; }
        public virtual ICollection<C_HANG_HOA_DK_KK> C_HANG_HOA_DK_KK { get; set; }
        public virtual ICollection<C_LOAI_TAI_SAN_TDG> C_LOAI_TAI_SAN_TDG { get; set; }
        public virtual ICollection<C_HANG_HOA_NN_DG> C_HANG_HOA_NN_DG { get; set; }
        public virtual ICollection<C_PHAN_LOAI_GIA> C_PHAN_LOAI_GIA { get; set; }
        public virtual ICollection<CH_CONGKHAI_TUDONG> CH_CONGKHAI_TUDONG { get; set; }
        public virtual ICollection<D_BANGGIA_QUYETDINH> D_BANGGIA_QUYETDINH { get; set; }
        public virtual ICollection<C_DON_VI_TINH> C_DON_VI_TINH { get; set; }
    }
}
