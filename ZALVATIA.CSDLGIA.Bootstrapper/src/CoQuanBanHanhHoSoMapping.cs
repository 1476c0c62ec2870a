/*
 * Registers three AutoMapper maps for the HOSO_C_COQUAN_BANHANH entity through the static Mapper
 * API: to a select-list DTO with id and text, to the full DTO, and from that DTO back to the
 * entity. CoQuanBanHanhHoSoConfig has to run before Mapper.Map is called for these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class CoQuanBanHanhHoSoMapping
    {
        /// <summary>
        /// Cấu hình Ánh xạ quan hệ giữa Đối tượng : CoQuanBanHanhHoSo, Select
        /// </summary>
        public static void CoQuanBanHanhHoSoConfig()
        {
            // Appending string.Empty turns a null TEN_COQUAN_BANHANH into an empty string, so text
            // is never null.
            Helpers.IgnoreAll<HOSO_C_COQUAN_BANHANH, CoQuanBanHanhHoSoDTOSelect>(Mapper.CreateMap<HOSO_C_COQUAN_BANHANH, CoQuanBanHanhHoSoDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_COQUAN_BANHANH + string.Empty));

            Mapper.CreateMap<HOSO_C_COQUAN_BANHANH, CoQuanBanHanhHoSoDTO>()
                .ForMember(des => des.ID, m => m.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_COQUAN_BANHANH, m => m.MapFrom(src => src.TEN_COQUAN_BANHANH))
                .ForMember(des => des.TRANGTHAI, m => m.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, m => m.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGUOI_TAO, m => m.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(des => des.NGAYTAO, m => m.MapFrom(src => src.NGAYTAO));

            // The reverse map carries only NGUOITAO_ID for the creator; the DTO's NGUOI_TAO user
            // name is not written back.
            Mapper.CreateMap<CoQuanBanHanhHoSoDTO, HOSO_C_COQUAN_BANHANH>()
                .ForMember(des => des.ID, m => m.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_COQUAN_BANHANH, m => m.MapFrom(src => src.TEN_COQUAN_BANHANH))
                .ForMember(des => des.TRANGTHAI, m => m.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, m => m.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, m => m.MapFrom(src => src.NGAYTAO));

        }

    }
}
