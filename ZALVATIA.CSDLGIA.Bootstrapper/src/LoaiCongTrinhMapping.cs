/*
 * Registers static AutoMapper maps from C_LOAI_CONG_TRINH to two DTOs and back, so
 * LoaiCongTrinhConfig must run before these pairs are mapped.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiCongTrinhMapping
    {
        public static void LoaiCongTrinhConfig()
        {
            // ID keeps the key while id gets MA_CONG_TRINH, so each select entry carries both.
            Mapper.CreateMap<C_LOAI_CONG_TRINH, LoaiCongTrinhDTOSelect>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_CONG_TRINH))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_CONG_TRINH))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
            // TEN_NGUOI_TAO joins the linked ASPNETUSER's UserName and FullName with " - ".
            Mapper.CreateMap<C_LOAI_CONG_TRINH, LoaiCongTrinhDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));
            Mapper.CreateMap<LoaiCongTrinhDTO, C_LOAI_CONG_TRINH>();
        }
    }
}
