/*
 * Registers AutoMapper maps for price-decision tables and their appraisal data rows in
 * AutoMapper's static configuration. The maps turn decision entities into list DTOs, copy decision
 * entities onto other decision entities, write DTO edits back to entities, and flatten asset and
 * property appraisal rows into DTOs. Flattening follows navigation properties up to the parent
 * decision, its appraisal record and their lookup tables. Everything happens in one static method,
 * which must run before any Mapper.Map call that uses these type pairs.
 */
using System.Linq;
using DryIoc;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public partial class BangGiaQuyetDinhMapping
    {
        /// <summary>
        /// Every map goes into the static Mapper, so the configuration is shared by the whole
        /// process rather than held by an instance. Calling this is only a registration step, and
        /// it converts no data by itself.
        /// </summary>
        public static void Mapping()
        {
            // Builds the decision list DTO by reading display names through lookup navigations
            // such as service type, its price classification and the unit. Appraisal fields come
            // only from the first row of the TDG collection and status from the first TTMS row.
            // When a collection is empty, FirstOrDefault returns null, so those DTO members stay
            // null. For example, a decision with no TDG rows yields null ThoiDiemThamDinh,
            // SoVanBanThamDinh and TrangThaiTDG. A null TRANG_THAI_TRUYEN_NHAN becomes 0, so
            // callers see 0 instead of null.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO>()
                .ForMember(mo => mo.DON_VI_ID, mo => mo.MapFrom(src => src.DON_VI_ID))
                .ForMember(mo => mo.LOAI_TAI_SAN_ID, mo => mo.MapFrom(src => src.LOAI_TAI_SAN_ID))
                .ForMember(mo => mo.LoaiDichVu, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
                .ForMember(mo => mo.TrangThaiCongKhai, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI))
                .ForMember(mo => mo.TenPhanLoaiGia, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.C_PHAN_LOAI_GIA.TEN_PHAN_LOAI_GIA))
                .ForMember(mo => mo.TenDonVi, mo => mo.MapFrom(src => src.C_DON_VI.TEN_DON_VI))
                .ForMember(mo => mo.DonViNhap, mo => mo.MapFrom(src => src.C_DON_VI.TEN_DON_VI))
                .ForMember(mo => mo.ThoiDiemThamDinh, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.FirstOrDefault() != null ? src.D_BANGGIA_QUYETDINH_TDG.FirstOrDefault().THOIDIEM_THAMDINH : null))
                .ForMember(mo => mo.SoVanBanThamDinh, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.FirstOrDefault() != null ? src.D_BANGGIA_QUYETDINH_TDG.FirstOrDefault().SO_VAN_BAN_TDG : null))
                .ForMember(mo => mo.TrangThaiTDG, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.FirstOrDefault() != null ? src.D_BANGGIA_QUYETDINH_TDG.FirstOrDefault().TRANG_THAI : null))
                .ForMember(mo => mo.TrangThaiPD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TTMS.FirstOrDefault() != null ? src.D_BANGGIA_QUYETDINH_TTMS.FirstOrDefault().TRANG_THAI : null))
                .ForMember(mo => mo.TrangThaiTruyenNhan, mo => mo.MapFrom(src => src.TRANG_THAI_TRUYEN_NHAN != null ? src.TRANG_THAI_TRUYEN_NHAN : 0));
            // Maps a decision entity onto another decision entity. It names the key, decision
            // number, area code, unit, field code and service type explicitly, and DON_VI_ID goes
            // through an int cast on the way.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, D_BANGGIA_QUYETDINH>()
                .ForMember(mo => mo.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(mo => mo.SO_QUYET_DINH, mo => mo.MapFrom(src => src.SO_QUYET_DINH))
                .ForMember(mo => mo.MA_DIA_BAN, mo => mo.MapFrom(src => src.MA_DIA_BAN))
                .ForMember(mo => mo.DON_VI_ID, mo => mo.MapFrom(src => (int)src.DON_VI_ID))
                .ForMember(mo => mo.MA_LINHVUC_CHUYENNGANH, mo => mo.MapFrom(src => src.MA_LINHVUC_CHUYENNGANH))
                .ForMember(mo => mo.LOAI_DICH_VU, mo => mo.MapFrom(src => src.LOAI_DICH_VU));
            // Writes DTO edits back to the entity. TrangThaiCongKhai needs an explicit rule
            // because its name differs from TRANG_THAI_CONG_KHAI. Members whose names match
            // exactly are left to AutoMapper's same-name convention.
            Mapper.CreateMap<BangGiaQuyetDinhDTO, D_BANGGIA_QUYETDINH>()
                .ForMember(mo => mo.isCapNhat, mo => mo.MapFrom(src => src.isCapNhat))
                .ForMember(mo => mo.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO))
                .ForMember(mo => mo.TRANG_THAI_CONG_KHAI, mo => mo.MapFrom(src => src.TrangThaiCongKhai));
            // Another decision-to-decision map that names the publication status and the
            // IS_DON_VI_NHAP flag.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, D_BANGGIA_QUYETDINH>()
                .ForMember(mo => mo.TRANG_THAI_CONG_KHAI, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI))
                .ForMember(mo => mo.TRANG_THAI_CONG_KHAI, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI))
                .ForMember(mo => mo.TRANG_THAI_CONG_KHAI, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI))
                .ForMember(mo => mo.IS_DON_VI_NHAP, mo => mo.MapFrom(src => src.IS_DON_VI_NHAP));
            // Flattens one asset appraisal row into a DTO. Province, district and commune codes
            // come from the parent decision's C_DIA_BAN. The enterprise ID is reached through the
            // row's TDG record, then that record's own decision, then C_DOANH_NGHIEP. Price and
            // amount members are copied directly, both the plain values and their TD counterparts.
            // DON_VI_TD_ID and MUC_DICH_TDG check for a missing TDG parent, so a row without one
            // gets null for those two members.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDG_TAISAN, DuLieuBangGiaQuyetDinhTaiSanDTO>()
                .ForMember(mo => mo.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(mo => mo.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(mo => mo.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(mo => mo.DULIEU_BANGGIA_ID, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(mo => mo.DOANHNGHIEP_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.D_BANGGIA_QUYETDINH.C_DOANH_NGHIEP.ID))
                .ForMember(mo => mo.MA_DIA_BAN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_DIA_BAN))
                .ForMember(mo => mo.THOIDIEM_THAMDINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.THOIDIEM_THAMDINH))
                .ForMember(mo => mo.MA_LINHVUC_CHUYENNGANH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_LINHVUC_CHUYENNGANH))
                .ForMember(mo => mo.BANGGIA_QUYETDINH_TRANGTHAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(mo => mo.QUYETDINH_TDG_TRANGTHAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.TRANG_THAI))
                .ForMember(mo => mo.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(mo => mo.TEN_TAI_SAN, mo => mo.MapFrom(src => src.TEN_TAI_SAN))
                .ForMember(mo => mo.DACDIEM_KTKT, mo => mo.MapFrom(src => src.DACDIEM_KTKT))
                .ForMember(mo => mo.XUAT_XU, mo => mo.MapFrom(src => src.XUAT_XU))
                .ForMember(mo => mo.DON_VI_TINH, mo => mo.MapFrom(src => src.DON_VI_TINH))
                .ForMember(mo => mo.SO_LUONG, mo => mo.MapFrom(src => src.SO_LUONG))
                .ForMember(mo => mo.DON_GIA, mo => mo.MapFrom(src => src.DON_GIA))
                .ForMember(mo => mo.DON_GIA_TD, mo => mo.MapFrom(src => src.DON_GIA_TD))
                .ForMember(mo => mo.THANH_TIEN, mo => mo.MapFrom(src => src.THANH_TIEN))
                .ForMember(mo => mo.THANH_TIEN_TD, mo => mo.MapFrom(src => src.THANH_TIEN_TD))
                .ForMember(mo => mo.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(mo => mo.DON_VI_TD_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG != null ? src.D_BANGGIA_QUYETDINH_TDG.DON_VI_TD_ID : null))
                .ForMember(mo => mo.MUC_DICH_TDG, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG != null ? src.D_BANGGIA_QUYETDINH_TDG.MUC_DICH_TDG : null));
            // Flattens one property row the same way as the asset map, taking location codes,
            // statuses and unit from the parent decision and its TDG record. It adds the address
            // members DIA_CHI, XA_PHUONG and QUAN_HUYEN. TEN_DIA_BAN comes from the row's own
            // C_DIA_BAN, not the parent decision's, so the two area sources can differ.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDG_NDBDS, DuLieuBangGiaQuyetDinhNDBDSDTO>()
                .ForMember(mo => mo.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(mo => mo.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(mo => mo.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(mo => mo.DULIEU_BANGGIA_ID, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(mo => mo.DOANHNGHIEP_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.D_BANGGIA_QUYETDINH.C_DOANH_NGHIEP.ID))
                .ForMember(mo => mo.MA_DIA_BAN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_DIA_BAN))
                .ForMember(mo => mo.THOIDIEM_THAMDINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.THOIDIEM_THAMDINH))
                .ForMember(mo => mo.BANGGIA_QUYETDINH_TRANGTHAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(mo => mo.QUYETDINH_TDG_TRANGTHAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.TRANG_THAI))
                .ForMember(mo => mo.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(mo => mo.TEN_TAI_SAN, mo => mo.MapFrom(src => src.TEN_TAI_SAN))
                .ForMember(mo => mo.DIA_CHI, mo => mo.MapFrom(src => src.DIA_CHI))
                .ForMember(mo => mo.XA_PHUONG, mo => mo.MapFrom(src => src.XA_PHUONG))
                .ForMember(mo => mo.QUAN_HUYEN, mo => mo.MapFrom(src => src.QUAN_HUYEN))
                .ForMember(mo => mo.SO_LUONG, mo => mo.MapFrom(src => src.SO_LUONG))
                .ForMember(mo => mo.DON_GIA, mo => mo.MapFrom(src => src.DON_GIA))
                .ForMember(mo => mo.MA_LINHVUC_CHUYENNGANH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_LINHVUC_CHUYENNGANH))
                .ForMember(mo => mo.TEN_DIA_BAN, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN));
        }
    }
}
