/*
 * Registers AutoMapper maps through the static Mapper API between the DAT_C_NHOM entity and two
 * DTO shapes: a select-list item, a full DTO, and the reverse map from that DTO back to the
 * entity. NhomDatConfig has to run before any Mapper.Map call between these types.
 */
using AutoMapper;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Context;
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class NhomDatMapping
    {
        public static void NhomDatConfig()
        {
            // text is MA_NHOM concatenated with "", so a null code gives an empty string instead
            // of null, and a code "A01" gives "A01".
            Helpers.IgnoreAll<DAT_C_NHOM, NhomDatDTOSelect>
                (Mapper.CreateMap<DAT_C_NHOM, NhomDatDTOSelect>())
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.MA_NHOM + ""));

            Mapper.CreateMap<DAT_C_NHOM, NhomDatDTO>()
               .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
               .ForMember(des => des.MA_NHOM, mo => mo.MapFrom(src => src.MA_NHOM))
               .ForMember(des => des.TEN_NHOM, mo => mo.MapFrom(src => src.TEN_NHOM))
               .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
               .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
               .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
               .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
               .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // The reverse map writes only the creator id back, not the user name.
            Mapper.CreateMap<NhomDatDTO, DAT_C_NHOM>()
              .ForMember(des => des.ID, mo => mo.MapFrom(src => src.Id))
              .ForMember(des => des.MA_NHOM, mo => mo.MapFrom(src => src.MA_NHOM))
              .ForMember(des => des.TEN_NHOM, mo => mo.MapFrom(src => src.TEN_NHOM))
              .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
              .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
              .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
              .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }
    }
}
