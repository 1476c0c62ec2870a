/*
 * Registers two AutoMapper maps on the static Mapper, from the C_KIEU_LOAI entity to KieuLoaiDTO
 * and back, so KieuLoaiConfig must run before either pair of types is mapped.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class KieuLoaiMapping
    {
        public static void KieuLoaiConfig()
        {
            // The display name and owner columns come from the related C_NHAN_HIEU and ASPNETUSER
            // rows; for example, TRANG_THAI 0 gives "Khóa" and 1 gives "Đang sử dụng", and
            // UserName "a" with FullName "B" gives "a - B".
            Helpers.IgnoreAll<C_KIEU_LOAI, KieuLoaiDTO>(Mapper.CreateMap<C_KIEU_LOAI, KieuLoaiDTO>())
             .ForMember(des => des.KIEU_LOAI_ID, mo => mo.MapFrom(src => src.KIEU_LOAI_ID))
             .ForMember(des => des.TrangThai, mo => mo.MapFrom(src => src.TRANG_THAI))
             .ForMember(des => des.TenKieuLoai, mo => mo.MapFrom(src => src.TEN_KIEU_LOAI))
             .ForMember(des => des.NguoiTao, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
             .ForMember(des => des.NgayTao, mo => mo.MapFrom(src => src.NGAY_TAO))
             .ForMember(des => des.MoTa, mo => mo.MapFrom(src => src.MO_TA))
             .ForMember(des => des.NguoiTaoId, mo => mo.MapFrom(src => src.NGUOI_TAO))
             .ForMember(des => des.NhanHieuId, mo => mo.MapFrom(src => src.NHAN_HIEU_ID))
             .ForMember(des => des.TenNhanHieu, mo => mo.MapFrom(src => src.C_NHAN_HIEU.TEN_NHAN_HIEU))
             .ForMember(des => des.TenTrangThai, mo => mo.MapFrom(src => src.TRANG_THAI == 0 ? "Khóa" : "Đang sử dụng"))
             .ForMember(des => des.MaKieuLoai, mo => mo.MapFrom(src => src.MA_KIEU_LOAI));
            // The reverse map sets no KIEU_LOAI_ID and takes nothing from the text-only fields
            // TenNhanHieu, NguoiTao and TenTrangThai, so these cannot change the entity's key,
            // relations or status.
            Helpers.IgnoreAll<KieuLoaiDTO, C_KIEU_LOAI>(Mapper.CreateMap<KieuLoaiDTO, C_KIEU_LOAI>())
             .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TrangThai))
             .ForMember(des => des.TEN_KIEU_LOAI, mo => mo.MapFrom(src => src.TenKieuLoai))
             .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NguoiTaoId))
             .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MoTa))
             .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NgayTao))
             .ForMember(des => des.NHAN_HIEU_ID, mo => mo.MapFrom(src => src.NhanHieuId))
             .ForMember(des => des.MA_KIEU_LOAI, mo => mo.MapFrom(src => src.MaKieuLoai));
            ;
        } 
    }
}
