/*
 * Registers three AutoMapper maps for HOSO_C_TRANGTHAI in the static Mapper configuration: entity
 * to a select-list DTO, entity to a full DTO, and that DTO back to the entity. TrangThaiHoSoConfig
 * has to run before any Mapper.Map call between these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class TrangThaiHoSoMapping
    {
        public static void TrangThaiHoSoConfig()
        {
            Helpers.IgnoreAll(Mapper.CreateMap<HOSO_C_TRANGTHAI, TrangThaiHoSoDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.MA + "-" + src.TEN_HS_TRANGTHAI))
            ;

            #region Mapper for DTO
            Mapper.CreateMap<HOSO_C_TRANGTHAI, TrangThaiHoSoDTO>()
            .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
            .ForMember(des => des.TEN_HS_TRANGTHAI,
                mo => mo.MapFrom(src => src.TEN_HS_TRANGTHAI))
            .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
            .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
            .ForMember(des => des.RefTitleOfNGUOITAO_ID,
                mo => mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI))
            .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO))
            ;

            // The reverse map writes the NGUOITAO_ID key back but has no mapping for
            // RefTitleOfNGUOITAO_ID, so the creator name is not set from the DTO.
            Mapper.CreateMap<TrangThaiHoSoDTO, HOSO_C_TRANGTHAI>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_HS_TRANGTHAI, mo => mo.MapFrom(src => src.TEN_HS_TRANGTHAI))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO))
                ;
            #endregion
        }
    }
}
