/*
 * Registers three maps in AutoMapper's static configuration for C_LOAI_BAT_DONG_SAN. Two read maps
 * turn the entity into a select-list DTO and a full DTO, and one write map copies a
 * LoaiBatDongSanDTO back onto the entity. LoaiBatDongSanConfig must run before any Mapper.Map call
 * between these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiBatDongSanMapping
    {
        public static void LoaiBatDongSanConfig()
        {
            // The select map fills id and text. Appending an empty string makes a null
            // TEN_LOAI_BAT_DONG_SAN come out as an empty text rather than null.
            AutoMapper.Mapper.CreateMap<C_LOAI_BAT_DONG_SAN, LoaiBatDongSanDTOSelect>().IgnoreAll()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_BAT_DONG_SAN_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_BAT_DONG_SAN + ""));

            // NguoiTao joins the creator's UserName and FullName, so "an" and "Tran An" give "an -
            // Tran An". TenTrangThai is "Khóa" only when TRANG_THAI is 0, and any other value,
            // such as 1, gives "Đang sử dụng".
            AutoMapper.Mapper.CreateMap<C_LOAI_BAT_DONG_SAN, LoaiBatDongSanDTO>().IgnoreAll()
                .ForMember(des => des.LOAI_BAT_DONG_SAN_ID, mo => mo.MapFrom(src => src.LOAI_BAT_DONG_SAN_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.TenLoai, mo => mo.MapFrom(src => src.TEN_LOAI_BAT_DONG_SAN))
                .ForMember(des => des.NguoiTao, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NgayTao, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.MoTa, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.NguoiTaoId, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.TenTrangThai, mo => mo.MapFrom(src => src.TRANG_THAI == 0 ? "Khóa" : "Đang sử dụng"))
                .ForMember(des => des.MaLoai, mo => mo.MapFrom(src => src.MA_LOAI));

            // The write map lists no LOAI_BAT_DONG_SAN_ID member, and the derived NguoiTao and
            // TenTrangThai have no reverse rule.
            AutoMapper.Mapper.CreateMap<LoaiBatDongSanDTO, C_LOAI_BAT_DONG_SAN>().IgnoreAll()
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.TEN_LOAI_BAT_DONG_SAN, mo => mo.MapFrom(src => src.TenLoai))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NguoiTaoId))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MoTa))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NgayTao))
                .ForMember(des => des.MA_LOAI, mo => mo.MapFrom(src => src.MaLoai));

        }
    }
}
