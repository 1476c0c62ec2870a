/*
 * Registers the static AutoMapper maps for the DAT_C_VUNG entity: a select-list shape with id and
 * text, a full DTO that also carries the group name and creator name, and a reverse map from the
 * full DTO back to the entity. VungDatConfig has to run before any Mapper.Map call between these
 * types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class VungDatMapping
    {
        public static void VungDatConfig()
        {
            // Appending an empty string keeps text non-null even when TEN_VUNG is null.
            Helpers.IgnoreAll<DAT_C_VUNG, VungDatDTOSelect>(Mapper.CreateMap<DAT_C_VUNG, VungDatDTOSelect>()).ForMember(des => des.id, mo => mo.MapFrom(src => src.ID)).ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_VUNG + ""));
            // The two RefTitle fields are read through the DAT_C_NHOM and S_NGUOIDUNG navigation
            // properties, so those related entities must be reachable on the source object.
            Mapper.CreateMap<DAT_C_VUNG, VungDatDTO>()
               .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
               .ForMember(des => des.NHOM_ID, mo => mo.MapFrom(src => src.NHOM_ID))
               .ForMember(des => des.RefTitleOfNHOM_ID, mo => mo.MapFrom(src => src.DAT_C_NHOM.TEN_NHOM))
               .ForMember(des => des.MA_VUNG, mo => mo.MapFrom(src => src.MA_VUNG))
               .ForMember(des => des.TEN_VUNG, mo => mo.MapFrom(src => src.TEN_VUNG))
               .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
               .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
               .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
               .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
               .ForMember(des => des.RefTitleOfNGUOITAO_ID, mo => mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI))
               .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // The reverse map lists only the scalar columns. The RefTitle display names are never
            // copied back onto the entity.
            Mapper.CreateMap<VungDatDTO, DAT_C_VUNG>()
               .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
               .ForMember(des => des.NHOM_ID, mo => mo.MapFrom(src => src.NHOM_ID))
               .ForMember(des => des.MA_VUNG, mo => mo.MapFrom(src => src.MA_VUNG))
               .ForMember(des => des.TEN_VUNG, mo => mo.MapFrom(src => src.TEN_VUNG))
               .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
               .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
               .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
               .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
               .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }
                
    }
}
