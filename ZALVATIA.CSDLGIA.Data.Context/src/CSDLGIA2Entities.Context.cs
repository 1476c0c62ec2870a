/*
 * Exposes the application's Entity Framework 6 data model as a single DbContext: one DbSet per
 * entity type, a model built in code through CodeFirstModel.Configure, and typed wrappers around
 * database procedures and functions. Each wrapper turns its C# arguments into named
 * ObjectParameter objects, sending a typed null where an argument is null, and then calls the
 * underlying ObjectContext, so callers never build parameters themselves. Procedure wrappers run
 * at once and return either an affected-row count or a one-pass ObjectResult, while the
 * table-valued function wrapper returns a deferred IQueryable. One wrapper skips the procedure
 * path and runs its own recursive SQL over C_DON_VI instead.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    using System.Linq;

    /// <summary>
    /// Each instance owns one connection and one change tracker through DbContext, so instances are
    /// meant to be short-lived and disposed after use, and a single instance is not safe to share
    /// across threads.
    /// </summary>
    public class CSDLGIA2Entities : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework look up a connection string called
        /// CSDLGIA2Entities in the application's configuration file; if no such entry exists, the
        /// first use of the context fails instead of falling back to a database created by
        /// convention.
        /// </summary>
        public CSDLGIA2Entities()
            : base("name=CSDLGIA2Entities")
        {
        }

        /// <summary>
        /// Entity Framework calls this once per context type and caches the resulting model for the
        /// rest of the application domain, so changes made inside Configure show up only after a
        /// restart, and the method must not depend on per-instance state.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The EDMX mapping is not shipped: the model is configured code-first from these
            // classes (CodeFirstModel); the database schema is created by Database/schema.sql.
            CodeFirstModel.Configure(modelBuilder);
        }
    
        /// <summary>
        /// Entity Framework fills every DbSet property when the context is created and adds each
        /// property's entity type to the model, so removing a property here can drop its type from
        /// the model unless it is reached some other way. The properties are virtual so test
        /// doubles or proxies can override them.
        /// </summary>
        public virtual DbSet<AUDITLOG> AUDITLOGS { get; set; }
        public virtual DbSet<C_CAN_BO> C_CAN_BO { get; set; }
        public virtual DbSet<C_DIA_BAN> C_DIA_BAN { get; set; }
        public virtual DbSet<C_DON_VI> C_DON_VI { get; set; }
        public virtual DbSet<C_DONVI_HANHCHINH> C_DONVI_HANHCHINH { get; set; }
        public virtual DbSet<C_KHUVUC_HANHCHINH> C_KHUVUC_HANHCHINH { get; set; }
        public virtual DbSet<C_LOAI_CHITIEU> C_LOAI_CHITIEU { get; set; }
        public virtual DbSet<C_LOAI_GIA> C_LOAI_GIA { get; set; }
        public virtual DbSet<C_LOAI_GIA_TINH> C_LOAI_GIA_TINH { get; set; }
        public virtual DbSet<C_NHOM_CHITIEU> C_NHOM_CHITIEU { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_DAT> D_DULIEU_BANGGIA_DAT { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_DVK> D_DULIEU_BANGGIA_DVK { get; set; }
        public virtual DbSet<HI_BANGGIA_QUYETDINH> HI_BANGGIA_QUYETDINH { get; set; }
        public virtual DbSet<HI_CHITIET_BANGGIA> HI_CHITIET_BANGGIA { get; set; }
        public virtual DbSet<HOSO_C_COQUAN_BANHANH> HOSO_C_COQUAN_BANHANH { get; set; }
        public virtual DbSet<HOSO_C_LOAI> HOSO_C_LOAI { get; set; }
        public virtual DbSet<HOSO_C_TRANGTHAI> HOSO_C_TRANGTHAI { get; set; }
        public virtual DbSet<HOSO_FILE_DINHKEM> HOSO_FILE_DINHKEM { get; set; }
        public virtual DbSet<HOSO_VANBAN_LIENQUAN> HOSO_VANBAN_LIENQUAN { get; set; }
        public virtual DbSet<IDENTITY_CLIENT> IDENTITY_CLIENT { get; set; }
        public virtual DbSet<IDENTITY_REFRESH_TOKEN> IDENTITY_REFRESH_TOKEN { get; set; }
        public virtual DbSet<KHUVUC_DD_BANGGIA> KHUVUC_DD_BANGGIA { get; set; }
        public virtual DbSet<KHUVUC_DD_DIABAN> KHUVUC_DD_DIABAN { get; set; }
        public virtual DbSet<KHUVUC_DD_HC> KHUVUC_DD_HC { get; set; }
        /// <summary>
        /// Several sets pair a plural property name with a singular type, as here and for
        /// AUDITLOGS, USERLOGINS, ASPNETROLES and ASPNETUSERS; queries through the context use the
        /// property name, while generic calls such as Set&lt;T&gt;() take the type name.
        /// </summary>
        public virtual DbSet<PERMISSION> PERMISSIONS { get; set; }
        public virtual DbSet<SYS_NGUOIDUNG_CERT> SYS_NGUOIDUNG_CERT { get; set; }
        public virtual DbSet<SYSTEM_PARAMETERS> SYSTEM_PARAMETERS { get; set; }
        public virtual DbSet<THAU_C_HINHTHUC_LUACHON> THAU_C_HINHTHUC_LUACHON { get; set; }
        public virtual DbSet<USERLOGIN> USERLOGINS { get; set; }
        public virtual DbSet<C_CAP_HOC> C_CAP_HOC { get; set; }
        public virtual DbSet<C_SANPHAM_DICHVU> C_SANPHAM_DICHVU { get; set; }
        public virtual DbSet<C_PHUONGPHAP_THAMDINH> C_PHUONGPHAP_THAMDINH { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_THAU> D_DULIEU_BANGGIA_THAU { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_GDDT> D_DULIEU_BANGGIA_GDDT { get; set; }
        public virtual DbSet<sysdiagram> sysdiagrams { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_SPDV> D_DULIEU_BANGGIA_SPDV { get; set; }
        public virtual DbSet<C_PHANVUNG_KINHTE> C_PHANVUNG_KINHTE { get; set; }
        public virtual DbSet<C_LOAI_DOTHI> C_LOAI_DOTHI { get; set; }
        public virtual DbSet<C_LOAI_XA> C_LOAI_XA { get; set; }
        public virtual DbSet<C_GIA_DAT> C_GIA_DAT { get; set; }
        public virtual DbSet<C_BAC_HANG> C_BAC_HANG { get; set; }
        public virtual DbSet<C_CU_LY> C_CU_LY { get; set; }
        public virtual DbSet<C_LOAI_DUONG> C_LOAI_DUONG { get; set; }
        public virtual DbSet<C_NHOM_TAI_SAN> C_NHOM_TAI_SAN { get; set; }
        public virtual DbSet<C_LOAI_XE> C_LOAI_XE { get; set; }
        public virtual DbSet<C_NHAN_HIEU> C_NHAN_HIEU { get; set; }
        public virtual DbSet<C_LOAI_TAI_SAN> C_LOAI_TAI_SAN { get; set; }
        public virtual DbSet<C_DICHVU_KHAMCHUABENH> C_DICHVU_KHAMCHUABENH { get; set; }
        public virtual DbSet<CH_BANG_GIA_COT> CH_BANG_GIA_COT { get; set; }
        public virtual DbSet<CH_FORM_NHAP_COT> CH_FORM_NHAP_COT { get; set; }
        public virtual DbSet<CH_COT> CH_COT { get; set; }
        public virtual DbSet<C_THOIGIAN_SUDUNG> C_THOIGIAN_SUDUNG { get; set; }
        public virtual DbSet<C_DINHMUC_SUDUNG> C_DINHMUC_SUDUNG { get; set; }
        public virtual DbSet<C_MUCDICH_SUDUNG> C_MUCDICH_SUDUNG { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_KGTDMN> D_DULIEU_BANGGIA_KGTDMN { get; set; }
        public virtual DbSet<C_DONVI_YEUCAU_THAMDINH> C_DONVI_YEUCAU_THAMDINH { get; set; }
        public virtual DbSet<C_PHUONGTHUC_THUCHIEN> C_PHUONGTHUC_THUCHIEN { get; set; }
        public virtual DbSet<C_NHOM_BANG_GIA> C_NHOM_BANG_GIA { get; set; }
        public virtual DbSet<THAU_C_LOAI_HANGHOA> THAU_C_LOAI_HANGHOA { get; set; }
        public virtual DbSet<CTKC_C_LOAI_CONGTRINH> CTKC_C_LOAI_CONGTRINH { get; set; }
        public virtual DbSet<S_NGUOIDUNG> S_NGUOIDUNG { get; set; }
        public virtual DbSet<C_LICHSU> C_LICHSU { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_GDBDS> D_DULIEU_BANGGIA_GDBDS { get; set; }
        public virtual DbSet<C_HINHTHUC_DAUTHAU> C_HINHTHUC_DAUTHAU { get; set; }
        public virtual DbSet<HOSO_VANBAN_QLNN> HOSO_VANBAN_QLNN { get; set; }
        public virtual DbSet<C_FILE> C_FILE { get; set; }
        public virtual DbSet<HOSO_VANBAN> HOSO_VANBAN { get; set; }
        public virtual DbSet<C_PHAN_LOAI_DAT_KG> C_PHAN_LOAI_DAT_KG { get; set; }
        public virtual DbSet<CH_BANG_GIA_HANG> CH_BANG_GIA_HANG { get; set; }
        public virtual DbSet<CH_BANG_GIA_HANG_DULIEU> CH_BANG_GIA_HANG_DULIEU { get; set; }
        public virtual DbSet<CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA> CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA { get; set; }
        public virtual DbSet<TDG_C_PHUONGPHAP> TDG_C_PHUONGPHAP { get; set; }
        public virtual DbSet<C_KIEU_LOAI> C_KIEU_LOAI { get; set; }
        public virtual DbSet<C_DONVI_CONGTAC> C_DONVI_CONGTAC { get; set; }
        public virtual DbSet<TAILIEU_HDSD> TAILIEU_HDSD { get; set; }
        public virtual DbSet<C_CAP_CONG_TRINH> C_CAP_CONG_TRINH { get; set; }
        public virtual DbSet<BC_LOAI_HANG_HOA> BC_LOAI_HANG_HOA { get; set; }
        public virtual DbSet<BC_TINHHINH_GIACA_TT> BC_TINHHINH_GIACA_TT { get; set; }
        public virtual DbSet<BC_FILE> BC_FILE { get; set; }
        public virtual DbSet<DAT_C_NHOM> DAT_C_NHOM { get; set; }
        public virtual DbSet<D_BANGGIA_QUYETDINH_CHBANGGIA> D_BANGGIA_QUYETDINH_CHBANGGIA { get; set; }
        public virtual DbSet<ASPNETROLE> ASPNETROLES { get; set; }
        public virtual DbSet<ASPNETUSER> ASPNETUSERS { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_HHDVKHAC> D_DULIEU_BANGGIA_HHDVKHAC { get; set; }
        public virtual DbSet<BC_HANG_HOA> BC_HANG_HOA { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_GDTTTT> D_DULIEU_BANGGIA_GDTTTT { get; set; }
        public virtual DbSet<TDG_C_DONVI_YEUCAU> TDG_C_DONVI_YEUCAU { get; set; }
        public virtual DbSet<TK_LUOT_TRUY_CAP> TK_LUOT_TRUY_CAP { get; set; }
        public virtual DbSet<C_CAUHINH_LOAIDAT> C_CAUHINH_LOAIDAT { get; set; }
        public virtual DbSet<BC_BANG_GIA_HANG_HOA> BC_BANG_GIA_HANG_HOA { get; set; }
        public virtual DbSet<C_LINHVUC_CTKC> C_LINHVUC_CTKC { get; set; }
        public virtual DbSet<C_KIEULOAIXE_PHI> C_KIEULOAIXE_PHI { get; set; }
        public virtual DbSet<DAT_C_VUNG> DAT_C_VUNG { get; set; }
        public virtual DbSet<C_PHANLOAI_RUNG> C_PHANLOAI_RUNG { get; set; }
        public virtual DbSet<C_TRANGTHAI_RUNG> C_TRANGTHAI_RUNG { get; set; }
        public virtual DbSet<C_TUOI_RUNG> C_TUOI_RUNG { get; set; }
        public virtual DbSet<C_THONGBAO_HETHONG> C_THONGBAO_HETHONG { get; set; }
        public virtual DbSet<C_DOANHNGHIEP_BDS> C_DOANHNGHIEP_BDS { get; set; }
        public virtual DbSet<C_PHAN_LOAI_DAT> C_PHAN_LOAI_DAT { get; set; }
        public virtual DbSet<C_VI_TRI> C_VI_TRI { get; set; }
        public virtual DbSet<CH_FORM_NHAP> CH_FORM_NHAP { get; set; }
        public virtual DbSet<CH_BANG_GIA> CH_BANG_GIA { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_CAUHINH> D_DULIEU_BANGGIA_CAUHINH { get; set; }
        public virtual DbSet<C_DANHMUC> C_DANHMUC { get; set; }
        public virtual DbSet<C_LINH_VUC> C_LINH_VUC { get; set; }
        public virtual DbSet<C_LOAI_CONG_TRINH> C_LOAI_CONG_TRINH { get; set; }
        public virtual DbSet<C_DICHVU_CONGICH> C_DICHVU_CONGICH { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_TDG> D_DULIEU_BANGGIA_TDG { get; set; }
        public virtual DbSet<C_CAUHINH_DANHMUC> C_CAUHINH_DANHMUC { get; set; }
        public virtual DbSet<C_LINHVUC_CHUYENNGANH> C_LINHVUC_CHUYENNGANH { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_CTKCHT> D_DULIEU_BANGGIA_CTKCHT { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_TSVH> D_DULIEU_BANGGIA_TSVH { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_DGQSDD> D_DULIEU_BANGGIA_DGQSDD { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_KGTNOXH> D_DULIEU_BANGGIA_KGTNOXH { get; set; }
        public virtual DbSet<C_LOAI_BAT_DONG_SAN> C_LOAI_BAT_DONG_SAN { get; set; }
        public virtual DbSet<C_DOITUONG_SUDUNG> C_DOITUONG_SUDUNG { get; set; }
        public virtual DbSet<C_LOAI_RUNG> C_LOAI_RUNG { get; set; }
        public virtual DbSet<C_LOAI_DOANH_NGHIEP> C_LOAI_DOANH_NGHIEP { get; set; }
        public virtual DbSet<C_LOAI_HANG_HOA_DK_KK> C_LOAI_HANG_HOA_DK_KK { get; set; }
        public virtual DbSet<C_DOANH_NGHIEP> C_DOANH_NGHIEP { get; set; }
        public virtual DbSet<C_HANG_HOA_DK_KK> C_HANG_HOA_DK_KK { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_HHDV> D_DULIEU_BANGGIA_HHDV { get; set; }
        public virtual DbSet<C_NGUON_THONG_TIN> C_NGUON_THONG_TIN { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_TNOXH> D_DULIEU_BANGGIA_TNOXH { get; set; }
        public virtual DbSet<C_LOAI_TAI_SAN_TDG> C_LOAI_TAI_SAN_TDG { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_TGX> D_DULIEU_BANGGIA_TGX { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_SPDVTL_LUA> D_DULIEU_BANGGIA_SPDVTL_LUA { get; set; }
        public virtual DbSet<D_QUYETDINH_CONGBO> D_QUYETDINH_CONGBO { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_VLXD> D_DULIEU_BANGGIA_VLXD { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_SPDVTL_KHAC> D_DULIEU_BANGGIA_SPDVTL_KHAC { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_XLVCR> D_DULIEU_BANGGIA_XLVCR { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_TTMS> D_DULIEU_BANGGIA_TTMS { get; set; }
        public virtual DbSet<C_HANG_HOA_NN_DG> C_HANG_HOA_NN_DG { get; set; }
        public virtual DbSet<C_PHAN_LOAI_GIA> C_PHAN_LOAI_GIA { get; set; }
        public virtual DbSet<CH_CONGKHAI_TUDONG> CH_CONGKHAI_TUDONG { get; set; }
        public virtual DbSet<C_LOAI_DICHVU> C_LOAI_DICHVU { get; set; }
        public virtual DbSet<D_BANGGIA_FILE> D_BANGGIA_FILE { get; set; }
        public virtual DbSet<D_BANGGIA_QUYETDINH_TTMS> D_BANGGIA_QUYETDINH_TTMS { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_TDG_TAISAN> D_DULIEU_BANGGIA_TDG_TAISAN { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_TDMN> D_DULIEU_BANGGIA_TDMN { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_NSSH> D_DULIEU_BANGGIA_NSSH { get; set; }
        public virtual DbSet<D_BANGGIA_QUYETDINH> D_BANGGIA_QUYETDINH { get; set; }
        public virtual DbSet<D_BANGGIA_QUYETDINH_NSSH> D_BANGGIA_QUYETDINH_NSSH { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_DTBH> D_DULIEU_BANGGIA_DTBH { get; set; }
        public virtual DbSet<D_DULIEU_BANGGIA_TDG_NDBDS> D_DULIEU_BANGGIA_TDG_NDBDS { get; set; }
        public virtual DbSet<CSTD_BANG_GIA> CSTD_BANG_GIA { get; set; }
        public virtual DbSet<CSTD_DM_CHI_SO> CSTD_DM_CHI_SO { get; set; }
        public virtual DbSet<CSTD_FILE> CSTD_FILE { get; set; }
        public virtual DbSet<D_BANGGIA_QUYETDINH_TDG> D_BANGGIA_QUYETDINH_TDG { get; set; }
        public virtual DbSet<CSTD_DU_LIEU_BANG_GIA> CSTD_DU_LIEU_BANG_GIA { get; set; }
        public virtual DbSet<BC_CSDLQG_MOPHONG> BC_CSDLQG_MOPHONG { get; set; }
        public virtual DbSet<C_LOAI_VAT_LIEU_XD> C_LOAI_VAT_LIEU_XD { get; set; }
        public virtual DbSet<INTE_BAT_DONG_SAN> INTE_BAT_DONG_SAN { get; set; }
        public virtual DbSet<INTE_HANG_HOA_DICH_VU> INTE_HANG_HOA_DICH_VU { get; set; }
        public virtual DbSet<C_DON_VI_TINH> C_DON_VI_TINH { get; set; }

        /// <summary>
        /// Every wrapper from here on follows one pattern: build one ObjectParameter per argument,
        /// then call ObjectContext.ExecuteFunction with the procedure name. This non-generic
        /// overload returns the affected-row count the database reports, and any row data the
        /// procedure selects is not read back. Entities this context already tracks are not
        /// refreshed by the call, so rows the procedure changes must be reloaded to be seen.
        /// </summary>
        public virtual int sp_alterdiagram(string diagramname, Nullable<int> owner_id, Nullable<int> version, byte[] definition)
        {
            // A null string still produces a parameter, typed string with no value, so the
            // procedure always receives every declared argument and gets a database null rather
            // than a missing parameter; for example, diagramname null gives a string-typed
            // diagramname parameter holding null.
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            // Passing the nullable itself boxes to a plain int when it has a value, so owner_id 5
            // is sent as the int 5; when it is empty, the typeof(int) form gives an int-typed
            // null.
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var versionParameter = version.HasValue ?
                new ObjectParameter("version", version) :
                new ObjectParameter("version", typeof(int));
    
            // The byte array is handed over as it stands; a null array becomes a byte[]-typed null
            // parameter, mirroring the string case above.
            var definitionParameter = definition != null ?
                new ObjectParameter("definition", definition) :
                new ObjectParameter("definition", typeof(byte[]));
    
            // Parameters are matched to the procedure by the names given to ObjectParameter, not
            // by the C# argument names, so renaming a method argument is harmless but changing a
            // string such as "owner_id" changes what the procedure receives.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_alterdiagram", diagramnameParameter, owner_idParameter, versionParameter, definitionParameter);
        }
    
        /// <summary>
        /// Takes the same four arguments as sp_alterdiagram and builds them the same way; only the
        /// procedure name passed to ExecuteFunction differs, so edits to the parameter handling
        /// belong in both methods.
        /// </summary>
        public virtual int sp_creatediagram(string diagramname, Nullable<int> owner_id, Nullable<int> version, byte[] definition)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var versionParameter = version.HasValue ?
                new ObjectParameter("version", version) :
                new ObjectParameter("version", typeof(int));
    
            var definitionParameter = definition != null ?
                new ObjectParameter("definition", definition) :
                new ObjectParameter("definition", typeof(byte[]));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_creatediagram", diagramnameParameter, owner_idParameter, versionParameter, definitionParameter);
        }
    
        /// <summary>
        /// Needs only the name and owner pair, built with the same null rules as above, and returns
        /// the reported affected-row count.
        /// </summary>
        public virtual int sp_dropdiagram(string diagramname, Nullable<int> owner_id)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_dropdiagram", diagramnameParameter, owner_idParameter);
        }
    
        /// <summary>
        /// The generic ExecuteFunction reads the procedure's rows and materializes each into
        /// sp_helpdiagramdefinition_Result by column name. The returned ObjectResult streams from
        /// an open reader and can be enumerated only once; a second pass throws, so callers that
        /// need the rows twice should copy them with ToList first.
        /// </summary>
        public virtual ObjectResult<sp_helpdiagramdefinition_Result> sp_helpdiagramdefinition(string diagramname, Nullable<int> owner_id)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_helpdiagramdefinition_Result>("sp_helpdiagramdefinition", diagramnameParameter, owner_idParameter);
        }
    
        /// <summary>
        /// Same one-pass ObjectResult as sp_helpdiagramdefinition, with rows shaped as
        /// sp_helpdiagrams_Result; a null diagramname or owner_id is still sent, as a typed null,
        /// so how such nulls narrow the list is left to the procedure.
        /// </summary>
        public virtual ObjectResult<sp_helpdiagrams_Result> sp_helpdiagrams(string diagramname, Nullable<int> owner_id)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_helpdiagrams_Result>("sp_helpdiagrams", diagramnameParameter, owner_idParameter);
        }
    
        /// <summary>
        /// Adds new_diagramname as a third string parameter; all three are always sent, null or
        /// not, in the same way as in the other diagram wrappers.
        /// </summary>
        public virtual int sp_renamediagram(string diagramname, Nullable<int> owner_id, string new_diagramname)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var new_diagramnameParameter = new_diagramname != null ?
                new ObjectParameter("new_diagramname", new_diagramname) :
                new ObjectParameter("new_diagramname", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_renamediagram", diagramnameParameter, owner_idParameter, new_diagramnameParameter);
        }
    
        /// <summary>
        /// Calls the procedure with no parameters at all; the returned int is the affected-row
        /// count.
        /// </summary>
        public virtual int sp_upgraddiagrams()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_upgraddiagrams");
        }

        /// <summary>
        /// The DbFunction attribute names the store function by namespace and function name so this
        /// method can also appear inside LINQ to Entities queries. Called directly, it builds an
        /// Entity SQL query through CreateQuery; nothing reaches the database until the IQueryable
        /// is enumerated, and further Where or Select calls on it are translated into the same SQL
        /// rather than run in memory.
        /// </summary>
        [DbFunction("CSDLGIA2Entities", "FN_C_DIA_BAN_TINH")]
        public virtual IQueryable<FN_C_DIA_BAN_TINH_Result> FN_C_DIA_BAN_TINH(string lOAI_DICHVU_ID, Nullable<int> cAUHINH_ID, string mA_TINH)
        {
            // The ObjectParameter names here are upper case while the C# arguments start in lower
            // case; the upper-case names are the ones that must match the @ placeholders in the
            // Entity SQL text below.
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            // CAUHINH_ID follows the nullable int rule: a value such as 3 is sent as int 3, an
            // empty value as an int-typed null.
            var cAUHINH_IDParameter = cAUHINH_ID.HasValue ?
                new ObjectParameter("CAUHINH_ID", cAUHINH_ID) :
                new ObjectParameter("CAUHINH_ID", typeof(int));
    
            var mA_TINHParameter = mA_TINH != null ?
                new ObjectParameter("MA_TINH", mA_TINH) :
                new ObjectParameter("MA_TINH", typeof(string));
    
            // The placeholders @LOAI_DICHVU_ID, @CAUHINH_ID and @MA_TINH bind to the three
            // parameters above by name, so renaming one side without the other breaks the binding.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<FN_C_DIA_BAN_TINH_Result>("[CSDLGIA2Entities].[FN_C_DIA_BAN_TINH](@LOAI_DICHVU_ID, @CAUHINH_ID, @MA_TINH)", lOAI_DICHVU_IDParameter, cAUHINH_IDParameter, mA_TINHParameter);
        }

        /// <summary>
        /// Sends the three arguments shared with the function above plus DOC_ID, all under fixed
        /// names, and returns the rows as a one-pass ObjectResult of
        /// SP_GET_BANGGIA_CHUNG_NGANG_GIA_Result.
        /// </summary>
        public virtual ObjectResult<SP_GET_BANGGIA_CHUNG_NGANG_GIA_Result> SP_GET_BANGGIA_CHUNG_NGANG_GIA(string lOAI_DICHVU_ID, Nullable<int> cAUHINH_ID, string mA_TINH, Nullable<int> dOC_ID)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            var cAUHINH_IDParameter = cAUHINH_ID.HasValue ?
                new ObjectParameter("CAUHINH_ID", cAUHINH_ID) :
                new ObjectParameter("CAUHINH_ID", typeof(int));
    
            var mA_TINHParameter = mA_TINH != null ?
                new ObjectParameter("MA_TINH", mA_TINH) :
                new ObjectParameter("MA_TINH", typeof(string));
    
            // DOC_ID is the argument that sets this call apart from the three-argument wrappers;
            // an empty value is sent as an int-typed null.
            var dOC_IDParameter = dOC_ID.HasValue ?
                new ObjectParameter("DOC_ID", dOC_ID) :
                new ObjectParameter("DOC_ID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GET_BANGGIA_CHUNG_NGANG_GIA_Result>("SP_GET_BANGGIA_CHUNG_NGANG_GIA", lOAI_DICHVU_IDParameter, cAUHINH_IDParameter, mA_TINHParameter, dOC_IDParameter);
        }

        /// <summary>
        /// Same four parameters, in the same order and with the same null handling, as
        /// SP_GET_BANGGIA_CHUNG_NGANG_GIA; only the procedure name and result type differ.
        /// </summary>
        public virtual ObjectResult<SP_GET_C_CAUHINH_BANGGIA_CHUNG_NGANG_Result> SP_GET_C_CAUHINH_BANGGIA_CHUNG_NGANG(string lOAI_DICHVU_ID, Nullable<int> cAUHINH_ID, string mA_TINH, Nullable<int> dOC_ID)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            var cAUHINH_IDParameter = cAUHINH_ID.HasValue ?
                new ObjectParameter("CAUHINH_ID", cAUHINH_ID) :
                new ObjectParameter("CAUHINH_ID", typeof(int));
    
            var mA_TINHParameter = mA_TINH != null ?
                new ObjectParameter("MA_TINH", mA_TINH) :
                new ObjectParameter("MA_TINH", typeof(string));
    
            var dOC_IDParameter = dOC_ID.HasValue ?
                new ObjectParameter("DOC_ID", dOC_ID) :
                new ObjectParameter("DOC_ID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GET_C_CAUHINH_BANGGIA_CHUNG_NGANG_Result>("SP_GET_C_CAUHINH_BANGGIA_CHUNG_NGANG", lOAI_DICHVU_IDParameter, cAUHINH_IDParameter, mA_TINHParameter, dOC_IDParameter);
        }

        /// <summary>
        /// Here the fourth parameter is NHOM_CHITIEU_ID rather than DOC_ID; the first three are
        /// built exactly as in the wrappers around it.
        /// </summary>
        public virtual ObjectResult<SP_GET_C_LOAI_CHITIEU_TINH_Result> SP_GET_C_LOAI_CHITIEU_TINH(string lOAI_DICHVU_ID, Nullable<int> cAUHINH_ID, string mA_TINH, Nullable<int> nHOM_CHITIEU_ID)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            var cAUHINH_IDParameter = cAUHINH_ID.HasValue ?
                new ObjectParameter("CAUHINH_ID", cAUHINH_ID) :
                new ObjectParameter("CAUHINH_ID", typeof(int));
    
            var mA_TINHParameter = mA_TINH != null ?
                new ObjectParameter("MA_TINH", mA_TINH) :
                new ObjectParameter("MA_TINH", typeof(string));
    
            var nHOM_CHITIEU_IDParameter = nHOM_CHITIEU_ID.HasValue ?
                new ObjectParameter("NHOM_CHITIEU_ID", nHOM_CHITIEU_ID) :
                new ObjectParameter("NHOM_CHITIEU_ID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GET_C_LOAI_CHITIEU_TINH_Result>("SP_GET_C_LOAI_CHITIEU_TINH", lOAI_DICHVU_IDParameter, cAUHINH_IDParameter, mA_TINHParameter, nHOM_CHITIEU_IDParameter);
        }

        /// <summary>
        /// Three-parameter form: LOAI_DICHVU_ID, CAUHINH_ID and MA_TINH only, with rows returned as
        /// a one-pass ObjectResult.
        /// </summary>
        public virtual ObjectResult<SP_GET_KHUVUC_DD_HC_TINH_Result> SP_GET_KHUVUC_DD_HC_TINH(string lOAI_DICHVU_ID, Nullable<int> cAUHINH_ID, string mA_TINH)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            var cAUHINH_IDParameter = cAUHINH_ID.HasValue ?
                new ObjectParameter("CAUHINH_ID", cAUHINH_ID) :
                new ObjectParameter("CAUHINH_ID", typeof(int));
    
            var mA_TINHParameter = mA_TINH != null ?
                new ObjectParameter("MA_TINH", mA_TINH) :
                new ObjectParameter("MA_TINH", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GET_KHUVUC_DD_HC_TINH_Result>("SP_GET_KHUVUC_DD_HC_TINH", lOAI_DICHVU_IDParameter, cAUHINH_IDParameter, mA_TINHParameter);
        }

        /// <summary>
        /// Same three parameters as SP_GET_KHUVUC_DD_HC_TINH; as with every ObjectResult here,
        /// enumerate once or copy to a list.
        /// </summary>
        public virtual ObjectResult<SP_GET_C_NHOM_CHITIEU_TINH_Result> SP_GET_C_NHOM_CHITIEU_TINH(string lOAI_DICHVU_ID, Nullable<int> cAUHINH_ID, string mA_TINH)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            var cAUHINH_IDParameter = cAUHINH_ID.HasValue ?
                new ObjectParameter("CAUHINH_ID", cAUHINH_ID) :
                new ObjectParameter("CAUHINH_ID", typeof(int));
    
            var mA_TINHParameter = mA_TINH != null ?
                new ObjectParameter("MA_TINH", mA_TINH) :
                new ObjectParameter("MA_TINH", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GET_C_NHOM_CHITIEU_TINH_Result>("SP_GET_C_NHOM_CHITIEU_TINH", lOAI_DICHVU_IDParameter, cAUHINH_IDParameter, mA_TINHParameter);
        }

        /// <summary>
        /// Three-parameter call; SP_GET_C_LOAI_GIA_TINH_BY_DOC_ID below sends the same three plus
        /// DOC_ID to a separate procedure with its own result type.
        /// </summary>
        public virtual ObjectResult<SP_GET_C_LOAI_GIA_TINH_Result> SP_GET_C_LOAI_GIA_TINH(string lOAI_DICHVU_ID, Nullable<int> cAUHINH_ID, string mA_TINH)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            var cAUHINH_IDParameter = cAUHINH_ID.HasValue ?
                new ObjectParameter("CAUHINH_ID", cAUHINH_ID) :
                new ObjectParameter("CAUHINH_ID", typeof(int));
    
            var mA_TINHParameter = mA_TINH != null ?
                new ObjectParameter("MA_TINH", mA_TINH) :
                new ObjectParameter("MA_TINH", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GET_C_LOAI_GIA_TINH_Result>("SP_GET_C_LOAI_GIA_TINH", lOAI_DICHVU_IDParameter, cAUHINH_IDParameter, mA_TINHParameter);
        }

        /// <summary>
        /// Differs from SP_GET_C_LOAI_GIA_TINH only by the added DOC_ID parameter and by the
        /// procedure it calls; the rows come back as SP_GET_C_LOAI_GIA_TINH_BY_DOC_ID_Result, not
        /// as the type of the three-parameter version.
        /// </summary>
        public virtual ObjectResult<SP_GET_C_LOAI_GIA_TINH_BY_DOC_ID_Result> SP_GET_C_LOAI_GIA_TINH_BY_DOC_ID(string lOAI_DICHVU_ID, Nullable<int> cAUHINH_ID, string mA_TINH, Nullable<int> dOC_ID)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            var cAUHINH_IDParameter = cAUHINH_ID.HasValue ?
                new ObjectParameter("CAUHINH_ID", cAUHINH_ID) :
                new ObjectParameter("CAUHINH_ID", typeof(int));
    
            var mA_TINHParameter = mA_TINH != null ?
                new ObjectParameter("MA_TINH", mA_TINH) :
                new ObjectParameter("MA_TINH", typeof(string));
    
            var dOC_IDParameter = dOC_ID.HasValue ?
                new ObjectParameter("DOC_ID", dOC_ID) :
                new ObjectParameter("DOC_ID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GET_C_LOAI_GIA_TINH_BY_DOC_ID_Result>("SP_GET_C_LOAI_GIA_TINH_BY_DOC_ID", lOAI_DICHVU_IDParameter, cAUHINH_IDParameter, mA_TINHParameter, dOC_IDParameter);
        }

        /// <summary>
        /// Three-parameter call returning SP_GET_C_CAUHINH_BANGGIA_CHUNG_DOC_Result rows;
        /// SP_GET_ALL_CAUHINH_BANGGIA_CHUNG_DOC further down takes LOAI_DICHVU_ID alone.
        /// </summary>
        public virtual ObjectResult<SP_GET_C_CAUHINH_BANGGIA_CHUNG_DOC_Result> SP_GET_C_CAUHINH_BANGGIA_CHUNG_DOC(string lOAI_DICHVU_ID, Nullable<int> cAUHINH_ID, string mA_TINH)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            var cAUHINH_IDParameter = cAUHINH_ID.HasValue ?
                new ObjectParameter("CAUHINH_ID", cAUHINH_ID) :
                new ObjectParameter("CAUHINH_ID", typeof(int));
    
            var mA_TINHParameter = mA_TINH != null ?
                new ObjectParameter("MA_TINH", mA_TINH) :
                new ObjectParameter("MA_TINH", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GET_C_CAUHINH_BANGGIA_CHUNG_DOC_Result>("SP_GET_C_CAUHINH_BANGGIA_CHUNG_DOC", lOAI_DICHVU_IDParameter, cAUHINH_IDParameter, mA_TINHParameter);
        }

        /// <summary>
        /// Unlike the other SP_GET wrappers this one uses the non-generic ExecuteFunction, so it
        /// returns only the reported affected-row count; whatever rows the procedure selects are
        /// not materialized or handed back to the caller.
        /// </summary>
        public virtual int SP_GET_BANGGIA_BY_DICHVU(string lOAI_DICHVU_ID)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_GET_BANGGIA_BY_DICHVU", lOAI_DICHVU_IDParameter);
        }

        /// <summary>
        /// Takes LOAI_DICHVU_ID alone, a null becoming a string-typed null, and returns the rows as
        /// a one-pass ObjectResult.
        /// </summary>
        public virtual ObjectResult<SP_GET_ALL_CAUHINH_BANGGIA_CHUNG_DOC_Result> SP_GET_ALL_CAUHINH_BANGGIA_CHUNG_DOC(string lOAI_DICHVU_ID)
        {
            var lOAI_DICHVU_IDParameter = lOAI_DICHVU_ID != null ?
                new ObjectParameter("LOAI_DICHVU_ID", lOAI_DICHVU_ID) :
                new ObjectParameter("LOAI_DICHVU_ID", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<SP_GET_ALL_CAUHINH_BANGGIA_CHUNG_DOC_Result>("SP_GET_ALL_CAUHINH_BANGGIA_CHUNG_DOC", lOAI_DICHVU_IDParameter);
        }

        /// <summary>
        /// Runs the procedure with no parameters and returns the affected-row count reported for
        /// it.
        /// </summary>
        public virtual int Sinh_ma_phan_cap_DIA_BAN()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("Sinh_ma_phan_cap_DIA_BAN");
        }

        /// <summary>
        /// Runs raw SQL through Database.ExecuteSqlCommand and returns the number of rows it
        /// updated. The recursive query starts from units with no DON_VI_CHA_ID and walks down
        /// through their children, so for a root coded A with child B and grandchild C the codes
        /// become A, A.B and A.B.C. The WHERE clause limits the update to units reached from a
        /// root, so a unit whose parent chain never ends at a root keeps its old MA_PHAN_CAP
        /// instead of being set to null. A null MA_DON_VI makes the concatenated path null for that
        /// unit and every unit below it.
        /// </summary>
        public virtual int Sinh_ma_phan_cap_DON_VI()
        {
            // SQLite: the procedure's work, each unit's MA_PHAN_CAP = its parent's + "." + MA_DON_VI.
            return Database.ExecuteSqlCommand("WITH RECURSIVE T(ID, MPC) AS (SELECT DON_VI_ID, MA_DON_VI FROM C_DON_VI WHERE DON_VI_CHA_ID IS NULL UNION ALL SELECT C.DON_VI_ID, T.MPC || '.' || C.MA_DON_VI FROM C_DON_VI C JOIN T ON C.DON_VI_CHA_ID = T.ID) "
                + "UPDATE C_DON_VI SET MA_PHAN_CAP = (SELECT MPC FROM T WHERE T.ID = C_DON_VI.DON_VI_ID) WHERE DON_VI_ID IN (SELECT ID FROM T)");
        }
    }
}
