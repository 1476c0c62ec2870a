/*
 * Registers AutoMapper maps for land types: a select DTO carrying only id and text, convention
 * maps from both C_PHAN_LOAI_DAT and C_PHAN_LOAI_DAT_KG into the same PhanLoaiDatDTO, and an
 * explicit reverse map from that DTO to C_PHAN_LOAI_DAT.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
   public class PhanLoaiDatMapping
    {
        public static void PhanLoaiDatConfig()
        {
            // Helpers.IgnoreAll is applied to the new map before the id and text rules are added, so
            // id and text are the only members this map sets explicitly.
            Helpers.IgnoreAll<C_PHAN_LOAI_DAT, PhanLoaiDatDTOSelect>(
                   Mapper.CreateMap<C_PHAN_LOAI_DAT, PhanLoaiDatDTOSelect>())
                   .ForMember(des => des.id, mo => { mo.MapFrom(src => src.LOAI_DAT_ID); })
                   .ForMember(des => des.text, mo =>
                   {
                       // Appending an empty string turns a null TEN_LOAI_DAT into "" instead of
                       // null, so text is never null.
                       mo.MapFrom(src => src.TEN_LOAI_DAT + "");
                   });
            // With no ForMember rules, members are paired only by AutoMapper's name-matching
            // conventions.
            Mapper.CreateMap<C_PHAN_LOAI_DAT, PhanLoaiDatDTO>();
            Mapper.CreateMap<C_PHAN_LOAI_DAT_KG, PhanLoaiDatDTO>();
            // Five members are mapped explicitly here, and any other entity members fall back to
            // name matching.
            Mapper.CreateMap<PhanLoaiDatDTO, C_PHAN_LOAI_DAT>()
                .ForMember(des => des.LOAI_DAT_ID, mo => { mo.MapFrom(src => src.LOAI_DAT_ID); })
                .ForMember(des => des.TEN_LOAI_DAT, mo => { mo.MapFrom(src => src.TEN_LOAI_DAT); })
                .ForMember(des => des.MA_LOAI_DAT, mo => { mo.MapFrom(src => src.MA_LOAI_DAT); })
                .ForMember(des => des.DON_VI_TINH, mo => { mo.MapFrom(src => src.DON_VI_TINH); })
                .ForMember(des => des.CAP, mo => { mo.MapFrom(src => src.CAP); });
        }
    }
}
