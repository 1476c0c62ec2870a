/*
 * Builds the application's object-mapping setup in one pass: Configure runs a fixed sequence of
 * static setup methods from the MapperConfig classes, usually one per entity area, and then passes
 * the collected configuration to the AutoMapper library's static Mapper.Initialize. According to
 * the nested class's summary, the mapping classes' AutoMapper.Mapper.CreateMap calls bind to that
 * nested Mapper type rather than to the library, so their definitions gather there until
 * Initialize runs. Configure must therefore finish before any mapping is attempted, and the
 * Initialize call has to stay after every setup call.
 */
using DryIoc;
using ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Bootstrapper
{
    /// <summary>
    /// Because this class is named AutoMapper, code in this namespace and its child namespaces that
    /// writes AutoMapper resolves to this class before it reaches the library namespace of the same
    /// name. That lookup is how AutoMapper.Mapper reaches the nested Mapper type, and it is why the
    /// library must be named with global:: below.
    /// </summary>
    public static class AutoMapper
    {
        /// <summary>
        /// Config for mapper data from data entity model to service entity model and opposite
        /// </summary>
        public static void Configure()
        {
            // The setup calls run in the order listed. Each one runs once for each place it is
            // listed. The only ordering requirement the code shows is that all of them complete
            // before the final Initialize call.
            UserMapping.UserConfig();
            RoleMapping.RoleConfig();
            DanhMucMapping.DanhMucConfig();
            DonViMapping.DonViConfig();
            ThamSoDonViMapping.ThamSoDonViConfig();
            // DanhMucMapping contributes two separate setup steps: DanhMucConfig earlier in the
            // list and DanhMuc here. Both must stay in the sequence for that area's maps to be
            // registered.
            DanhMucMapping.DanhMuc();
            LoaiDatMapping.LoaiDatConfig();
            NhomDatMapping.NhomDatConfig();
            NhomBangGiaMapping.NhomBangGiaConfig();
            CauHinhNhapLieuMapping.CauHinhNhapLieuConfig();
            GiaDatMapping.GiaDatconfig();
            DoanhNghiepBDSMapping.DoanhNghiepBDSConfig();
            DonViTinhMapping.DonViTinhConfig();
            CapCongTrinhMapping.CapCongTrinhConfig();
            KieuLoaiXeMapping.KieuLoaiXeConfig();
            LoaiChiTieuChungMapping.LoaiChiTieuChungConfig();
            NhomChiTieuChungMapping.NhomChiTieuChungConfig();
            LoaiGiaChungMapping.LoaiGiaChungConfig();
            KhuVucHanhChinhMapping.KhuVucHanhChinhConfig();
            LoaiHoSoMapping.LoaiHoSoConfig();
            TrangThaiHoSoMapping.TrangThaiHoSoConfig();
            CoQuanBanHanhHoSoMapping.CoQuanBanHanhHoSoConfig();
            LinhVucCongTrinhCKHTMapping.LinhVucCongTrinhCKHTConfig();
            LoaiCongTrinhKCHTMapping.LoaiCongTrinhKCHTConfig();
            VungDatMapping.VungDatConfig();
            DinhMucSuDungMapping.DinhMucSuDungConfig();
            MucDichSuDungMapping.MucDichSuDungConfig();
            PhanLoaiRungMapping.PhanLoaiRungConfig();
            LoaiCayMapping.LoaiCayConfig();
            NhomRungMapping.NhomRungConfig();
            TrangThaiRungMapping.TrangThaiRungConfig();
            LoaiRungMapping.LoaiRungConfig();
            TuoiCayMapping.TuoiCayConfig();
            DonViYeuCauTDGMapping.DonViYeuCauTDGConfig();
            PhuongPhapTDGMapping.PhuongPhapTDGConfig();
            HinhThucChonThauMapping.HinhThucChonThauConfig();
            LoaiHangHoaMapping.LoaiHangHoaConfig();
            HoSoVanBanMapping.HoSoVanBanConfig();
            HoSoVanBanLQMapping.HoSoVanBanLQConfig();
            HoSoFileDinhKemMapping.HoSoFileDinhKemConfig();
            CauHinhNhapLieuMapping.CauHinhNhapLieuConfig();
            PhanVungKinhTeMapping.PhanVungKinhTeConfig();
            LoaiXaMapping.LoaiXaConfig();
            LoaiDoThiMapping.LoaiDoThiConfig();
            PhanLoaiDatMapping.PhanLoaiDatConfig();
            CauHinhLoaiDatMapping.CauHinhLoaiDatConfig();
            // BangGiaDatMapping and the next class, BangGiaQuyetDinhMapping, both expose a method
            // named BangGiaConfig. Each call goes to its own class, so renaming or removing one
            // does not affect the other.
            BangGiaDatMapping.BangGiaConfig();
            BangGiaQuyetDinhMapping.BangGiaConfig();
            DichVuDaoTaoMapping.DichVuDaoTaoConfig();
            CapHocMapping.CapHocConfig();
            NuocSachSinhHoatMapping.NuocSachSinhHoatConfig();
            HHDVBinhOnGiaMapping.HHDVBinhOnGiaConfig();
            DichVuCongIchMapping.DichVuCongIchConfig();
            KeKhaiGiaHHDVMapping.KeKhaiGiaHHDVConfig();
            Select2ItemMapping.Select2ItemConfig();
            DoiTuongSuDungMapping.DoiTuongSuDungConfig();
            LoaiDichVuMapping.LoaiDichVuConfig();
            LoaiHangHoaDichVuMapping.LoaiHangHoaDichVuConfig();
            TaiSanVoHinhMapping.TaiSanVoHinhConfig();
            CuLyMapping.CuLyConfig();
            BacHangMapping.BacHangConfig();
            LoaiDuongMapping.LoaiDuongConfig();
            ThamDinhGiaMapping.ThamDinhGiaConfig();
            NhomTaiSanMapping.NhomTaiSanConfig();
            HangHoaDichVuMapping.HangHoaDichVuConfig();
            NhanHieuMapping.NhanHieuConfig();
            LoaiTaiSanMapping.LoaiTaiSanConfig();
            PhuongPhapTDGMapping.PhuongPhapTDGConfig();
            DichVuKhamChuaBenhMapping.DichVuKhamChuaBenhConfig();
            PhuongThucThucHienMapping.PhuongThucThucHienConfig();
            LoaiTaiSanTDGMapping.LoaiTaiSanTDGConfig();
            KhungThueDatMatNuocMapping.KhungThueDatMatNuocConfig();
            ThoiGianSuDungMapping.ThoiGianSuDungConfig();
            KhungGiaThueMuaNhaOXHCVMapping.KhungGiaThueMuaNhaOXHCVConfig();
            ThueDatMatNuocMapping.ThueDatMatNuocConfig();
            GiaThueMuaNhaOXHCVMapping.GiaThueMuaNhaOXHCVConfig();
            GiaGiaoDichDatMapping.GiaGiaoDichDatConfig();
            GiaDatGDTTMapping.GiaDatGDTTConfig();
            DonViCongTacMapping.DonViCongTacConfig();
            DauGiaQSDDatMapping.DauGiaQSDDatConfig();
            DoanhNghiepMapping.DoanhNghiepconfig();
            GiaGiaoDichBDSMapping.GiaGiaoDichBDSConfig();
            ThueCongTrinhKCHTMapping.ThueCongTrinhKCHTConfig();
            TrungThauHHDVMapping.TrungThauHHDVConfig();
            TinhHinhGCTTMapping.TinhHinhGCTTConfig();
            HoSoVanBanQLNNMapping.HoSoVanBanQLNNConfig();
            TaiLieuHDSDMapping.TaiLieuHDSDConfig();
            LoaiBatDongSanMapping.LoaiBatDongSanConfig();
            KieuLoaiMapping.KieuLoaiConfig();
            HHDVQDPLMapping.HHDVQDPLConfig();
            HHDVCTQLGMapping.HHDVCTQLGConfig();
            ThongKeTruyCapMapping.ThongKeTruyCapConfig();
            TroGiaTroCuocMapping.TroGiaTroCuocConfig();
            GiaRungMapping.GiaRungConfig();
            LePhiTruocBaMapping.LePhiTruocBaConfig();
            ThongBaoHeThongMapping.ThongBaoHeTHongConfig();
            LinhVucMapping.LinhVucConfig();
            LoaiCongTrinhMapping.LoaiCongTrinhConfig();
            ThamSoHeThongMapping.ThamSoHeThongConfig();
            // DienTichBHTrongGiuXe and VatTuVatLieuXD are called directly under those names. They
            // lack the Mapping suffix carried by the other setup classes, so a search for that
            // suffix will not find them.
            DienTichBHTrongGiuXe.GiaDienTichBHTrongGiuXeConfig();
            VatTuVatLieuXD.VatTuVatLieuXDConfig();
            SPDVTLLuaMapping.SPDVTLLuaConfig();
            SPDVTLKhacMapping.SPDVTLKHACConfig();
            XuLyChatThaiMapping.XuLyChatThaiConfig();
            CauHinhCongKhaiMapping.CauHinhCongKhaiConfig();
            HiBGQDMapping.HiBGQDConfig();
            CSGTieuDungMapping.CSGTieuDungConfig();
            BC_CSDLQG_MOPHONG_Mapping.BC_CSDLQG_MOPHONG_Config();
            HangHoaDichVuInternetMapping.HangHoaDichVuMappingConfig();
            BatDongSanMapping.BatDongSanConfig();
            // The global:: prefix is required because, inside this class, a plain AutoMapper would
            // resolve to this static class and not to the library. The unqualified
            // Mapper.Configuration names the nested Mapper class, whose Configuration member can
            // only come from its base Bootstrapper.Mapper, since its own body is empty. This call
            // runs last so that Initialize receives the configuration after every setup step above
            // has executed.
            global::AutoMapper.Mapper.Initialize(Mapper.Configuration);
        }

        /// <summary>AutoMapper.Mapper.CreateMap in the mapping classes binds here.</summary>
        public class Mapper : Bootstrapper.Mapper { }
    }
}
