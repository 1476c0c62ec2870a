/*
 * Registers AutoMapper maps between the C_DOANHNGHIEP_BDS entity and two DTOs through the static
 * Mapper API, so DoanhNghiepBDSConfig must run before any Mapper.Map call on these types. One map
 * reads the entity into a select DTO, another into the full DTO, and a third writes the full DTO
 * back.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DoanhNghiepBDSMapping
    {
        public static void DoanhNghiepBDSConfig()
        {
            // The created map goes through Helpers.IgnoreAll before id and text are set from ID
            // and TEN_DOANHNGHIEP.
            Helpers.IgnoreAll<C_DOANHNGHIEP_BDS, DoanhNghiepBDSDTOSelect>(Mapper.CreateMap<C_DOANHNGHIEP_BDS, DoanhNghiepBDSDTOSelect>())
         .ForMember(des => des.id, opt => opt.MapFrom(src => src.ID))
         .ForMember(des => des.text, opt => opt.MapFrom(src => src.TEN_DOANHNGHIEP));

            Mapper.CreateMap<C_DOANHNGHIEP_BDS, DoanhNghiepBDSDTO>()
            .ForMember(des => des.ID, opt => opt.MapFrom(src => src.ID))
            .ForMember(des => des.MA_DIA_BAN, opt => opt.MapFrom(src => src.MA_DIA_BAN))
            .ForMember(des => des.TEN_DOANHNGHIEP, opt => opt.MapFrom(src => src.TEN_DOANHNGHIEP))
            .ForMember(des => des.TRANGTHAI, opt => opt.MapFrom(src => src.TRANGTHAI))
            .ForMember(des => des.NGUOITAO_ID, opt => opt.MapFrom(src => src.NGUOITAO_ID))
            .ForMember(des => des.NGUOI_TAO, opt => opt.MapFrom(src => src.ASPNETUSER.UserName))
            .ForMember(des => des.NGAYTAO, opt => opt.MapFrom(src => src.NGAYTAO));

            // Only NGUOITAO_ID carries the creator back, because no rule here maps NGUOI_TAO onto
            // the entity.
            Mapper.CreateMap<DoanhNghiepBDSDTO, C_DOANHNGHIEP_BDS>()
           .ForMember(des => des.ID, opt => opt.MapFrom(src => src.ID))
           .ForMember(des => des.MA_DIA_BAN, opt => opt.MapFrom(src => src.MA_DIA_BAN))
           .ForMember(des => des.TEN_DOANHNGHIEP, opt => opt.MapFrom(src => src.TEN_DOANHNGHIEP))
           .ForMember(des => des.TRANGTHAI, opt => opt.MapFrom(src => src.TRANGTHAI))
           .ForMember(des => des.NGUOITAO_ID, opt => opt.MapFrom(src => src.NGUOITAO_ID))
           .ForMember(des => des.NGAYTAO, opt => opt.MapFrom(src => src.NGAYTAO));
        }
    }
}
