/*
 * Wires up dependency injection by mapping service types to their implementations in a DryIoc
 * container, one Register call per mapping. The email and cache helpers and CacheService are
 * singletons, kept for the container's whole life. The data context, the repository, the generic
 * base services and every domain service get one instance per web request. So any of them that
 * takes the data context gets the same instance within a request. Configure must run on the
 * container before anything is resolved from it. The order of the Register calls does not matter,
 * because DryIoc builds dependencies at resolve time.
 */
using DryIoc;

namespace ZALVATIA.CSDLGIA.Bootstrapper
{
    public class DryIoC
    {

        /// <summary>
        /// Adds every registration to the container passed in and returns nothing; the caller owns
        /// the container and its scopes. Calling it twice on the same container adds each mapping
        /// again rather than replacing it. DryIoc then holds two default registrations for the same
        /// service type, and resolving a single instance of that type fails as ambiguous.
        /// </summary>
        public static void Configure(IContainer container)
        {

            // One EmailHelper is created on first resolve and then shared by every request and
            // thread. It must not hold per-request state or take an InWebRequest service in its
            // constructor, which would keep one request's instance alive after that request ends.
            container.Register<Utils.Email.IEmailHelper, Utils.Email.EmailHelper>(Reuse.Singleton);
            // This line alone decides which ICacheHelper implementation consumers receive. Putting
            // another ICacheHelper class in place of MemCachedHelper here changes it for all
            // callers without touching them. As a singleton, the one instance is shared across
            // concurrent requests.
            container.Register<Utils.Cache.ICacheHelper, Utils.Cache.MemCached.MemCachedHelper>(Reuse.Singleton);
            // Registered as a concrete type with no interface, so it resolves only when
            // CacheService itself is requested. Being a singleton, it may depend on the two
            // singleton helpers above but not on the request-scoped registrations below.
            container.Register<Services.Common.CacheService>(Reuse.Singleton);


            // Scoped to the web request: the first resolve in a request creates the context, and
            // every later resolve in that request reuses it. That includes resolves made while
            // building the repository and services below, so their work goes through one shared
            // context. Resolving it when no web request scope is open, for example from a
            // background thread, fails because there is no scope to hold the instance.
            container.Register<Data.Context.CSDLGIA2Entities>(Reuse.InWebRequest);
            // Binds only the closed IRepository<int>; a request for IRepository with any other
            // type argument finds no registration here.
            container.Register<Utils.Repository.IRepository<int>, Services.Base.CSDLGIARepository>(Reuse.InWebRequest);
            // Closed registration of the base service for int, separate from the open-generic
            // mapping on the next line.
            container.Register<Utils.Service.Base.IBaseService<int>, Utils.Service.Implementation.BaseService<int>>(Reuse.InWebRequest);
            // Open-generic registration: a request for IGenericService<A, B> with any pair of type
            // arguments is answered by GenericService closed over the same A and B. For example,
            // IGenericService<X, int> yields GenericService<X, int>. The overload taking Type
            // objects is needed because C# generic syntax cannot pass an unbound generic type as a
            // type argument.
            container.Register(typeof(Utils.Service.Base.IGenericService<,>), typeof(Utils.Service.Implementation.GenericService<,>), Reuse.InWebRequest);
            // From here to the end, each line maps one interface to one class with per-request
            // reuse. A service that several others depend on is built once per request and shared
            // among them. A new service needs a line of the same form; an interface with no line
            // here is not provided by this method.
            container.Register<Services.HeThong.IUserService, Services.HeThong.UserService>(Reuse.InWebRequest);
            container.Register<Services.HeThong.IRoleService, Services.HeThong.RoleService>(Reuse.InWebRequest);
            container.Register<Services.HeThong.ISystemParameterService, Services.HeThong.SystemParameterService>(Reuse.InWebRequest);
            container.Register<Services.IDMDiaBanService, Services.DMDiaBanService>(Reuse.InWebRequest);
            container.Register<Services.IDMDonViService, Services.DMDonViService>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiDichVu, Services.ServiceLoaiDichVu>(Reuse.InWebRequest);
            container.Register<Services.IServicePhanVungKinhTe, Services.ServicePhanVungKinhTe>(Reuse.InWebRequest);
            container.Register<Services.IServiceFormNhap, Services.ServiceFormNhap>(Reuse.InWebRequest);
            container.Register<Services.IServiceCHBangGia, Services.ServiceCHBangGia>(Reuse.InWebRequest);

            container.Register<Services.IServiceDoanhNghiepBDS, Services.ServiceDoanhNghiepBDS>(Reuse.InWebRequest);
            container.Register<Services.IServiceDonViTinh, Services.ServiceDonViTinh>(Reuse.InWebRequest);
            container.Register<Services.IViTriDatService, Services.ViTriDatService>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiChiTieuChung, Services.ServiceLoaiChiTieuChung>(Reuse.InWebRequest);
            container.Register<Services.IServiceNhomChiTieuChung, Services.ServiceNhomChiTieuChung>(Reuse.InWebRequest);
            container.Register<Services.IServiceKhuVucHanhChinh, Services.ServiceKhuVucHanhChinh>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiHoSo, Services.ServiceLoaiHoSo>(Reuse.InWebRequest);
            container.Register<Services.IServiceTrangThaiHoSo, Services.ServiceTrangThaiHoSo>(Reuse.InWebRequest);
            container.Register<Services.IServiceCoQuanBanHanhHoSo, Services.ServiceCoQuanBanHanhHoSo>(Reuse.InWebRequest);
            container.Register<Services.IServiceLinhVucCongTrinhCKHT, Services.ServiceLinhVucCongTrinhCKHT>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiCongTrinhKCHT, Services.ServiceLoaiCongTrinhKCHT>(Reuse.InWebRequest);
            container.Register<Services.IServiceNhomDat, Services.ServiceNhomDat>(Reuse.InWebRequest);
            container.Register<Services.IServiceNhomBangGia, Services.ServiceNhomBangGia>(Reuse.InWebRequest);
            container.Register<Services.IServiceVungDat, Services.ServiceVungDat>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiDat, Services.ServiceLoaiDat>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiDatKG, Services.ServiceLoaiDatKG>(Reuse.InWebRequest);
            container.Register<Services.IServiceCapCongTrinh, Services.ServiceCapCongTrinh>(Reuse.InWebRequest);
            container.Register<Services.IServiceKieuLoaiXe, Services.ServiceKieuLoaiXe>(Reuse.InWebRequest);
            container.Register<Services.IServiceDinhMucSuDung, Services.ServiceDinhMucSuDung>(Reuse.InWebRequest);
            container.Register<Services.IServiceMucDichSuDung, Services.ServiceMucDichSuDung>(Reuse.InWebRequest);
            container.Register<Services.IServicePhanLoaiRung, Services.ServicePhanLoaiRung>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiGiaChung, Services.ServiceLoaiGiaChung>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiCay, Services.ServiceLoaiCay>(Reuse.InWebRequest);
            container.Register<Services.IServiceTrangThaiRung, Services.ServiceTrangThaiRung>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiRung, Services.ServiceLoaiRung>(Reuse.InWebRequest);
            container.Register<Services.IServiceNhomRung, Services.ServiceNhomRung>(Reuse.InWebRequest);
            container.Register<Services.IServiceTuoiCay, Services.ServiceTuoiCay>(Reuse.InWebRequest);
            container.Register<Services.IServiceDonViYeuCauTDG, Services.ServiceDonViYeuCauTDG>(Reuse.InWebRequest);
            container.Register<Services.IServicePhuongPhapTDG, Services.ServicePhuongPhapTDG>(Reuse.InWebRequest);
            container.Register<Services.IServiceHoSoVanBan, Services.ServiceHoSoVanBan>(Reuse.InWebRequest);
            container.Register<Services.IServiceTaiLieuHDSD, Services.ServiceTaiLieuHDSD>(Reuse.InWebRequest);
            container.Register<Services.IServiceHoSoVanBanQLNN, Services.ServiceHoSoVanBanQLNN>(Reuse.InWebRequest);
            container.Register<Services.IServiceHoSoVanBanLQ, Services.ServiceHoSoVanBanLQ>(Reuse.InWebRequest);
            container.Register<Services.IServiceHoSoFileDinhKem, Services.ServiceHoSoFileDinhKem>(Reuse.InWebRequest);
            container.Register<Services.IServiceDanhMuc, Services.ServiceDanhMuc>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiXa, Services.ServiceLoaiXa>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiDoThi, Services.ServiceLoaiDoThi>(Reuse.InWebRequest);
            container.Register<Services.IServicePhuongThucThucHien, Services.ServicePhuongThucThucHien>(Reuse.InWebRequest);
            container.Register<Services.IServicePhanLoaiDat, Services.ServicePhanLoaiDat>(Reuse.InWebRequest);
            container.Register<Services.IServiceCapHoc, Services.ServiceCapHoc>(Reuse.InWebRequest);
            container.Register<Services.IServiceCauHinhLoaiDat, Services.ServiceCauHinhLoaiDat>(Reuse.InWebRequest);
            
            container.Register<Services.GiaHangHoaDichVu.DichVuDaoTao.IServiceDichVuDaoTao , Services.GiaHangHoaDichVu.DichVuDaoTao.ServiceDichVuDaoTao>(Reuse.InWebRequest);

            // Services that take one another's interfaces in their constructors must not form a
            // cycle. DryIoc reports a recursive dependency as an error when the first service in
            // the loop is resolved.
            container.Register<Services.BangGiaDat.IBangGiaDatService, Services.BangGiaDat.BangGiaDatService>(Reuse.InWebRequest);
            container.Register<Services.BangGiaQuyetDinh.IBangGiaQuyetDinhService, Services.BangGiaQuyetDinh.BangGiaQuyetDinhService>(Reuse.InWebRequest);
            container.Register<Services.IServiceDonViCongTac, Services.ServiceDonViCongTac>(Reuse.InWebRequest);
            container.Register<Services.IServiceGiaDat, Services.ServiceGiaDat>(Reuse.InWebRequest);
            container.Register<Services.IServiceGiaDatGDTT, Services.ServiceGiaDatGDTT>(Reuse.InWebRequest);
            container.Register<Services.IHangHoaDichVuService, Services.HangHoaDichVuService>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.NuocSachSinhHoat.INuocSachSinhHoatService, Services.GiaHangHoaDichVu.NuocSachSinhHoat.NuocSachSinhHoatService>(Reuse.InWebRequest);
            container.Register<Services.GiaTaiSan.IHHDVBinhOnGiaService, Services.GiaTaiSan.HHDVBinhOnGiaService>(Reuse.InWebRequest);
            container.Register<Services.GiaTaiSan.KeKhaiGiaHHDV.IKeKhaiGiaHHDVService, Services.GiaTaiSan.KeKhaiGiaHHDV.KeKhaiGiaHHDVService>(Reuse.InWebRequest);
            container.Register<Services.IServiceDoiTuongSuDung, Services.ServiceDoiTuongSuDung>(Reuse.InWebRequest);
            container.Register<Services.IServiceNhanHieu, Services.ServiceNhanHieu>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiHangHoa, Services.ServiceLoaiHangHoa>(Reuse.InWebRequest);
            container.Register<Services.IServiceNhomTaiSan, Services.ServiceNhomTaiSan>(Reuse.InWebRequest);
            container.Register<Services.IServiceHinhThucChonThau, Services.ServiceHinhThucChonThau>(Reuse.InWebRequest);
            container.Register<Services.IThamDinhGiaService, Services.ThamDinhGiaService>(Reuse.InWebRequest);
            container.Register<Services.ILoaiHangHoaDichVuService, Services.LoaiHangHoaDichVuService>(Reuse.InWebRequest);
            container.Register<Services.ILoaiTaiSanService, Services.LoaiTaiSanService>(Reuse.InWebRequest);
            container.Register<Services.IDonViService, Services.DonViService>(Reuse.InWebRequest);
            // Placing this line apart from the user and role services has no effect. DryIoc finds
            // each dependency by its type when resolving, not by the order of registration.
            container.Register<Services.HeThong.IPermissionService, Services.HeThong.PermissionService>(Reuse.InWebRequest);

            container.Register<Services.GiaHangHoaDichVu.IDichVuCongIchService, Services.GiaHangHoaDichVu.DichVuCongIchService>(Reuse.InWebRequest);

            container.Register<Services.IDMDichVuCongIchService, Services.DMDichVuCongIchService>(Reuse.InWebRequest);
            container.Register<Services.GiaTaiSan.ITaiSanVoHinhService, Services.GiaTaiSan.TaiSanVoHinhService>(Reuse.InWebRequest);
            container.Register<Services.IServiceBacHang, Services.ServiceBacHang>(Reuse.InWebRequest);
            container.Register<Services.IServiceCuLy, Services.ServiceCuLy>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiDuong, Services.ServiceLoaiDuong>(Reuse.InWebRequest);
            container.Register<Services.IServiceDichVuKhamChuaBenh, Services.ServiceDichVuKhamChuaBenh>(Reuse.InWebRequest);


            container.Register<Services.IServiceLoaiTaiSanTDG, Services.ServiceLoaiTaiSanTDG>(Reuse.InWebRequest);
            container.Register<Services.IServiceThoiGianSuDung, Services.ServiceThoiGianSuDung>(Reuse.InWebRequest);


            container.Register<Services.KhungGiaThueMuaNhaOXHCV.IKhungGiaThueMuaNhaOXHCVService, Services.KhungGiaThueMuaNhaOXHCV.KhungGiaThueMuaNhaOXHCVService>(Reuse.InWebRequest);

            container.Register<Services.IDauGiaQSDDatService, Services.DauGiaQSDDatService>(Reuse.InWebRequest);

            // The two related services live in separate namespaces and are registered through
            // their own interfaces. A consumer must name the interface from the matching
            // namespace, since types with similar names elsewhere are different service types.
            container.Register<Services.KhungThueDatMatNuoc.IServiceKhungThueDatMatNuoc, Services.KhungThueDatMatNuoc.ServiceKhungThueDatMatNuoc>(Reuse.InWebRequest);
            container.Register<Services.ThueDatMatNuoc.IServiceThueDatMatNuoc, Services.ThueDatMatNuoc.ServiceThueDatMatNuoc>(Reuse.InWebRequest);

            container.Register<Services.IThueMuaNhaOXHCVService, Services.ThueMuaNhaOXHCVService>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.IThueCongTrinhKCHTService, Services.GiaHangHoaDichVu.ThueCongTrinhKCHTService>(Reuse.InWebRequest);
            container.Register<Services.IServiceGiaGiaoDichDat, Services.ServiceGiaGiaoDichDat>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.ITrungThauHHDVService, Services.GiaHangHoaDichVu.TrungThauHHDVService>(Reuse.InWebRequest);
            container.Register<Services.IServiceDoanhNghiep, Services.ServiceDoanhNghiep>(Reuse.InWebRequest);
            container.Register<Services.IServiceTinhHinhGCTT, Services.ServiceTinhHinhGCTT>(Reuse.InWebRequest);

            container.Register<Services.IServiceCSGTieuDung, Services.ServiceCSGTieuDung>(Reuse.InWebRequest);
            container.Register<Services.IServiceDLCSGTD, Services.ServiceDLCSGTD>(Reuse.InWebRequest);
            container.Register<Services.IServiceGiaGiaoDichBDS, Services.ServiceGiaGiaoDichBDS>(Reuse.InWebRequest);
            
            container.Register<Services.IServiceBCHangHoa, Services.ServiceBCHangHoa>(Reuse.InWebRequest);
            container.Register<Services.IServiceBCLoaiHangHoa, Services.ServiceBCLoaiHangHoa>(Reuse.InWebRequest);
            container.Register<Services.IServiceBCBangGiaHangHoa, Services.ServiceBCBangGiaHangHoa>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiBatDongSan, Services.ServiceLoaiBatDongSan>(Reuse.InWebRequest);
            container.Register<Services.IServiceKieuLoai, Services.ServiceKieuLoai>(Reuse.InWebRequest);
            container.Register<Services.IServiceLoaiCongTrinh, Services.ServiceLoaiCongTrinh>(Reuse.InWebRequest);
            // Per-request reuse applies here too, so this service resolves only while a web
            // request scope is open. Work run outside a request would need its own scope to obtain
            // it.
            container.Register<Services.HeThong.IDongBoDuLieuService, Services.HeThong.DongBoDuLieuService>(Reuse.InWebRequest);
            container.Register<Services.IServiceLinhVuc, Services.ServiceLinhVuc>(Reuse.InWebRequest);
            container.Register<Services.ThongBaoHeThong.IThongBaoHeThongService, Services.ThongBaoHeThong.ThongBaoHeThongService>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.IThongKeTruyCapService, Services.GiaHangHoaDichVu.ThongKeTruyCapService>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.ITroGiaTroCuocService, Services.GiaHangHoaDichVu.TroGiaTroCuocService>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.HHDVQDPL.IServiceHHDVQDPL, Services.GiaHangHoaDichVu.HHDVQDPL.ServiceHHDVQDPL>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.ILePhiTruocBaService, Services.GiaHangHoaDichVu.LePhiTruocBaService>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.HHDVCTQLG.IServiceHHDVCTQLG, Services.GiaHangHoaDichVu.HHDVCTQLG.ServiceHHDVCTQLG>(Reuse.InWebRequest);
            container.Register<Services.ICauHinhBangGiaQuyetDinhService, Services.CauHinhBangGiaQuyetDinhService>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.KhamChuaBenh.IKhamChuaBenhService, Services.GiaHangHoaDichVu.KhamChuaBenh.KhamChuaBenhService>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.IServiceHHDVCSDLGIA, Services.GiaHangHoaDichVu.ServiceHHDVCSDLGIA>(Reuse.InWebRequest);
            container.Register<Services.GiaHangHoaDichVu.GiaRung.IGiaRungService, Services.GiaHangHoaDichVu.GiaRung.GiaRungService>(Reuse.InWebRequest);

            container.Register<Services.HHDVNhaNuocDinhGia.IDienTichBHTrongGiuXeService, Services.HHDVNhaNuocDinhGia.DienTichBHTrongGiuXeService>(Reuse.InWebRequest);
            container.Register<Services.HHDVNhaNuocDinhGia.IDMVatTuVatLieuXDService, Services.HHDVNhaNuocDinhGia.DMVatTuVatLieuXDService>(Reuse.InWebRequest);
            // Neither the interface nor the class name carries the Service suffix used elsewhere,
            // and the same holds for IXuLyChatThai two lines below. Consumers must depend on these
            // interfaces exactly as named.
            container.Register<Services.ISPDVTL, Services.SPDVTL>(Reuse.InWebRequest);

            container.Register<Services.IXuLyChatThai, Services.XuLyChatThai>(Reuse.InWebRequest);
            container.Register<Services.HHDVNhaNuocDinhGia.IVatTuVatLieuXDService, Services.HHDVNhaNuocDinhGia.VatTuVatLieuXDService>(Reuse.InWebRequest);
            container.Register<Services.ICauHinhCongKhaiService, Services.CauHinhCongKhaiService>(Reuse.InWebRequest);
            // The generic constraint on Register requires BC_CSDLQG_MOPHONG_Service to implement
            // IBC_CSDLQG_MOPHONG, so a mismatched pair fails at compile time rather than at
            // runtime. DryIoc maps by the types given, not by matching names.
            container.Register<Services.IBC_CSDLQG_MOPHONG, Services.BC_CSDLQG_MOPHONG_Service>(Reuse.InWebRequest);
            container.Register<Services.IHANGHOADVInternet, Services.HANGHOADVInternetService>(Reuse.InWebRequest);
            // The method ends without validating the container. A missing dependency of any class
            // registered above therefore surfaces only when that class is first resolved.
            container.Register<Services.IBATDONGSANInternet, Services.BATDONGSANInternetService>(Reuse.InWebRequest);



        }
    }
}
