/*
 * Registers three AutoMapper maps for the C_CAP_HOC entity through the static Mapper API: entity
 * to CapHocDTOSelect, entity to CapHocDTO, and CapHocDTO back to the entity. CapHocConfig has to
 * run before any Mapper.Map call between these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;


namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class CapHocMapping
    {
        public static void CapHocConfig()
        {
            // The select DTO takes id from CAP_HOC_ID and text from TEN_CAP_HOC, while TRANG_THAI
            // keeps its own name.
            Mapper.CreateMap<C_CAP_HOC, CapHocDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.CAP_HOC_ID))
                    .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_CAP_HOC))
                        .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            Mapper.CreateMap<C_CAP_HOC, CapHocDTO>()
                .ForMember(des => des.CAP_HOC_ID, mo => mo.MapFrom(src => src.CAP_HOC_ID))
                .ForMember(des => des.TEN_CAP_HOC, mo => mo.MapFrom(src => src.TEN_CAP_HOC))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));


            Mapper.CreateMap<CapHocDTO, C_CAP_HOC>()
                .ForMember(des => des.CAP_HOC_ID, mo => mo.MapFrom(src => src.CAP_HOC_ID))
                .ForMember(des => des.TEN_CAP_HOC, mo => mo.MapFrom(src => src.TEN_CAP_HOC))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
        }
    }
}
