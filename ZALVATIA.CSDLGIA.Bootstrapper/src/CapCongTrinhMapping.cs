/*
 * Registers three AutoMapper maps on the static Mapper: the C_CAP_CONG_TRINH entity to its full
 * DTO, the entity to a slim id/text DTO, and the full DTO back to the entity. Each map is passed
 * through Helpers.IgnoreAll before its members are configured.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class CapCongTrinhMapping
    {
        /// <summary>
        /// This must run before any Mapper.Map call between these types, because the static Mapper
        /// only knows maps that were created first.
        /// </summary>
        public static void CapCongTrinhConfig()
        {
            Helpers.IgnoreAll<C_CAP_CONG_TRINH, CapCongTrinhDTO>(Mapper.CreateMap<C_CAP_CONG_TRINH, CapCongTrinhDTO>())
                .ForMember(des => des.CAP_CONG_TRINH_ID, mo => mo.MapFrom(src => src.CAP_CONG_TRINH_ID))
                .ForMember(des => des.TrangThai, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.TenCap, mo => mo.MapFrom(src => src.TEN_CAP_CONG_TRINH))
                .ForMember(des => des.NguoiTao, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NgayTao, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.MoTa, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.NguoiTaoId, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.TenTrangThai, mo => mo.MapFrom(src => src.TRANG_THAI == 0 ? "Khóa" : "Đang sử dụng" ))
                .ForMember(des => des.MaCap, mo => mo.MapFrom(src => src.MA_CAP_CONG_TRINH));
                
            // Only id, text and TRANG_THAI are set on the slim DTO.
            Helpers.IgnoreAll<C_CAP_CONG_TRINH, CapCongTrinhDTOSelect>(Mapper.CreateMap<C_CAP_CONG_TRINH, CapCongTrinhDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.CAP_CONG_TRINH_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_CAP_CONG_TRINH))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Unlike the forward map, this one sets nothing for CAP_CONG_TRINH_ID, NguoiTao or
            // TenTrangThai.
            Helpers.IgnoreAll<CapCongTrinhDTO, C_CAP_CONG_TRINH>(Mapper.CreateMap<CapCongTrinhDTO, C_CAP_CONG_TRINH>())
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TrangThai))
                .ForMember(des => des.TEN_CAP_CONG_TRINH, mo => mo.MapFrom(src => src.TenCap))
		        .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NguoiTaoId))
		        .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MoTa))
		        .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NgayTao))
		        .ForMember(des => des.MA_CAP_CONG_TRINH, mo => mo.MapFrom(src => src.MaCap));
        }
    }
}
