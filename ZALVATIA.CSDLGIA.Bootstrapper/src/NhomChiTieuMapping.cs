/*
 * Registers the AutoMapper maps between the C_NHOM_CHITIEU entity and its DTOs through the static
 * Mapper API. The entity maps to a short id/text pair and to a full DTO that also carries display
 * names read from related records. A reverse map copies the DTO's scalar and ID fields back onto
 * the entity.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class NhomChiTieuMapping
    {
        /// <summary>
        /// Must run before any Mapper.Map call between these types, because the static CreateMap
        /// calls are what register the maps.
        /// </summary>
        public static void NhomChiTieuConfig()
        {
            // The short id/text DTO is built here. Appending "" turns a null TEN_NHOM_CHITIEU into
            // an empty string, so text is never null; for example, a null name gives "".
            Helpers.IgnoreAll(Mapper.CreateMap<C_NHOM_CHITIEU, NhomChiTieuChungDTOSelect>())
           .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
           .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_NHOM_CHITIEU + ""));


            // Each RefTitleOf member copies a display name from a navigation property, such as the
            // parent group's name through C_NHOM_CHITIEU2. This fills the DTO without a separate
            // lookup.
            Mapper.CreateMap<C_NHOM_CHITIEU, NhomChiTieuChungDTO>()
           .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
           .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
           .ForMember(des => des.RefTitleOfLOAI_DICHVU_ID, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
           .ForMember(des => des.NHOM_CHITIEU_ID_CHA, mo => mo.MapFrom(src => src.NHOM_CHITIEU_ID_CHA))
           .ForMember(des => des.RefTitleOfNHOM_CHITIEU_ID_CHA, mo => mo.MapFrom(src => src.C_NHOM_CHITIEU2.TEN_NHOM_CHITIEU))
           .ForMember(des => des.MA_NHOM_CHITIEU, mo => mo.MapFrom(src => src.MA_NHOM_CHITIEU))
           .ForMember(des => des.TEN_NHOM_CHITIEU, mo => mo.MapFrom(src => src.TEN_NHOM_CHITIEU))
           .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
           .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
           .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
           .ForMember(des => des.DONVITINH_ID, mo => mo.MapFrom(src => src.DONVITINH_ID))
           .ForMember(des => des.RefTitleOfDONVITINH_ID, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
           .ForMember(des => des.TEN_COT_KVHC, mo => mo.MapFrom(src => src.TEN_COT_KVHC))
           .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
           .ForMember(des => des.RefTitleOfNGUOITAO_ID, mo => mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI))
           .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));


            // The reverse map writes only the ID columns for relations and never reads the
            // RefTitleOf display names. A title edited on the DTO therefore does not change the
            // entity.
            Mapper.CreateMap<NhomChiTieuChungDTO, C_NHOM_CHITIEU>()
           .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
           .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
           .ForMember(des => des.NHOM_CHITIEU_ID_CHA, mo => mo.MapFrom(src => src.NHOM_CHITIEU_ID_CHA))
           .ForMember(des => des.MA_NHOM_CHITIEU, mo => mo.MapFrom(src => src.MA_NHOM_CHITIEU))
           .ForMember(des => des.TEN_NHOM_CHITIEU, mo => mo.MapFrom(src => src.TEN_NHOM_CHITIEU))
           .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
           .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
           .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
           .ForMember(des => des.DONVITINH_ID, mo => mo.MapFrom(src => src.DONVITINH_ID))
           .ForMember(des => des.TEN_COT_KVHC, mo => mo.MapFrom(src => src.TEN_COT_KVHC))
           .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
           .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }
    }
}
