/*
 * Registers three AutoMapper maps for forest-type records: the C_LOAI_RUNG entity to a select-list
 * DTO, the entity to the full LoaiRungDTO, and LoaiRungDTO back to the entity. Each map is passed
 * through Helpers.IgnoreAll first, and its ForMember calls then name every field it fills. Because
 * the maps go on the static Mapper, LoaiRungConfig must run before any Mapper.Map call between
 * these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Groups the forest-type maps under one static entry point for startup configuration.
    /// </summary>
    public class LoaiRungMapping
    {
        /// <summary>
        /// The select map renames LOAI_RUNG_ID and TEN_LOAI_RUNG to id and text. The read map takes
        /// the group and classification ids and names from the C_NHOM_BANG_GIA and C_PHANLOAI_RUNG
        /// navigation properties, so these must be reachable when mapping. It builds TEN_NGUOI_TAO
        /// from ASPNETUSER, so UserName "admin" and FullName "Administrator" give "admin -
        /// Administrator". The reverse map has no entry for Id, LOAI_RUNG_ID or any joined name.
        /// </summary>
        public static void LoaiRungConfig()
        {
            // Map C_LOAI_RUNG to LoaiRungDTOSelect
            Helpers.IgnoreAll<C_LOAI_RUNG, LoaiRungDTOSelect>(
                Mapper.CreateMap<C_LOAI_RUNG, LoaiRungDTOSelect>()
            ).ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_RUNG_ID))
            .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_RUNG))
            .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Map C_LOAI_RUNG to LoaiRungDTO
            Helpers.IgnoreAll<C_LOAI_RUNG, LoaiRungDTO>(
                Mapper.CreateMap<C_LOAI_RUNG, LoaiRungDTO>()
            ).ForMember(des => des.Id, mo => mo.MapFrom(src => src.LOAI_RUNG_ID))
            .ForMember(des => des.LOAI_RUNG_ID, mo => mo.MapFrom(src => src.LOAI_RUNG_ID))
            .ForMember(des => des.NHOM_RUNG_ID, mo => mo.MapFrom(src => src.C_NHOM_BANG_GIA.NHOM_BANG_GIA_ID))
            .ForMember(des => des.PHANLOAI_RUNG_ID, mo => mo.MapFrom(src => src.C_PHANLOAI_RUNG.PHANLOAI_RUNG_ID))
            .ForMember(des => des.TEN_NHOM_RUNG, mo => mo.MapFrom(src => src.C_NHOM_BANG_GIA.TEN_NHOM))
            .ForMember(des => des.TEN_PHANLOAI_RUNG, mo => mo.MapFrom(src => src.C_PHANLOAI_RUNG.TEN_PHANLOAI_RUNG))
            .ForMember(des => des.LOAI_RUNG_CHA_ID, mo => mo.MapFrom(src => src.LOAI_RUNG_CHA_ID))
            .ForMember(des => des.MA_LOAI_RUNG, mo => mo.MapFrom(src => src.MA_LOAI_RUNG))
            .ForMember(des => des.TEN_LOAI_RUNG, mo => mo.MapFrom(src => src.TEN_LOAI_RUNG))
            .ForMember(des => des.GHI_CHU, mo => mo.MapFrom(src => src.GHI_CHU))
            .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
            .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
            .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
            .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));

            // Map LoaiRungDTO to C_LOAI_RUNG
            Helpers.IgnoreAll<LoaiRungDTO, C_LOAI_RUNG>(
                Mapper.CreateMap<LoaiRungDTO, C_LOAI_RUNG>()
            ).ForMember(des => des.NHOM_RUNG_ID, mo => mo.MapFrom(src => src.NHOM_RUNG_ID))
            .ForMember(des => des.PHANLOAI_RUNG_ID, mo => mo.MapFrom(src => src.PHANLOAI_RUNG_ID))
            .ForMember(des => des.LOAI_RUNG_CHA_ID, mo => mo.MapFrom(src => src.LOAI_RUNG_CHA_ID))
            .ForMember(des => des.MA_LOAI_RUNG, mo => mo.MapFrom(src => src.MA_LOAI_RUNG))
            .ForMember(des => des.TEN_LOAI_RUNG, mo => mo.MapFrom(src => src.TEN_LOAI_RUNG))
            .ForMember(des => des.GHI_CHU, mo => mo.MapFrom(src => src.GHI_CHU))
            .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
            .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
            .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));
        }
    }
}
