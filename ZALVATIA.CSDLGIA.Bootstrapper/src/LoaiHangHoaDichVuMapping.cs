/*
 * Registers AutoMapper maps from C_LOAI_HANG_HOA_DK_KK to a select-list DTO and a full DTO, plus a
 * reverse map from the full DTO. LoaiHangHoaDichVuConfig must run before any mapping between these
 * types.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiHangHoaDichVuMapping
    {
        public static void LoaiHangHoaDichVuConfig()
        {
            AutoMapper.Mapper.CreateMap<C_LOAI_HANG_HOA_DK_KK, LoaiHangHoaDichVuDTOSelect>()
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_HANG_HOA))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_LOAI_HANG_HOA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
            ;
            // Id takes MA_LOAI_HANG_HOA, the same code the select map uses as id. Other members
            // map by matching names.
            AutoMapper.Mapper.CreateMap<C_LOAI_HANG_HOA_DK_KK, LoaiHangHoaDichVuDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.MA_LOAI_HANG_HOA))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));


            // This map has only name matching, so no rule here sends Id back to MA_LOAI_HANG_HOA.
            AutoMapper.Mapper.CreateMap<LoaiHangHoaDichVuDTO, C_LOAI_HANG_HOA_DK_KK>();

        }
    }
}
