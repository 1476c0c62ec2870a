/*
 * Registers three AutoMapper maps between the C_NHOM_CHITIEU entity and two DTO shapes in the
 * static Mapper configuration. NhomChiTieuChungConfig has to run before any Mapper.Map call that
 * uses these type pairs. The entity is turned into a short id/text form and into a full DTO, and
 * the full DTO maps back to the entity.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class NhomChiTieuChungMapping
    {
        /// <summary>
        /// Each call adds the maps again to the global static configuration, so it belongs in
        /// one-time startup code.
        /// </summary>
        public static void NhomChiTieuChungConfig()
        {
            // The map first goes through Helpers.IgnoreAll, and then id and text are set from ID
            // and TEN_NHOM_CHITIEU.
            Helpers.IgnoreAll<C_NHOM_CHITIEU, NhomChiTieuChungDTOSelect>(Mapper.CreateMap<C_NHOM_CHITIEU, NhomChiTieuChungDTOSelect>())
            .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
            .ForMember(des => des.text, o => o.MapFrom(src => src.TEN_NHOM_CHITIEU));
            // Each RefTitleOf member takes a display name from a related entity, such as
            // TEN_DON_VI_TINH from C_DON_VI_TINH for DONVITINH_ID. That flattens the related
            // records into plain strings on the DTO.
            Mapper.CreateMap<C_NHOM_CHITIEU, NhomChiTieuChungDTO>()
                    .ForMember(des => des.ID, o => o.MapFrom(src => src.ID))
.ForMember(des => des.LOAI_DICHVU_ID, o => o.MapFrom(src => src.LOAI_DICHVU_ID))
.ForMember(des => des.RefTitleOfLOAI_DICHVU_ID, o => o.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
.ForMember(des => des.NHOM_CHITIEU_ID_CHA, o => o.MapFrom(src => src.NHOM_CHITIEU_ID_CHA))
.ForMember(des => des.RefTitleOfNHOM_CHITIEU_ID_CHA, o => o.MapFrom(src => src.C_NHOM_CHITIEU2.TEN_NHOM_CHITIEU))
.ForMember(des => des.MA_NHOM_CHITIEU, o => o.MapFrom(src => src.MA_NHOM_CHITIEU))
.ForMember(des => des.TEN_NHOM_CHITIEU, o => o.MapFrom(src => src.TEN_NHOM_CHITIEU))
.ForMember(des => des.GHICHU, o => o.MapFrom(src => src.GHICHU))
.ForMember(des => des.STT, o => o.MapFrom(src => src.STT))
.ForMember(des => des.TRANGTHAI, o => o.MapFrom(src => src.TRANGTHAI))
.ForMember(des => des.DONVITINH_ID, o => o.MapFrom(src => src.DONVITINH_ID))
.ForMember(des => des.RefTitleOfDONVITINH_ID, o => o.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
.ForMember(des => des.TEN_COT_KVHC, o => o.MapFrom(src => src.TEN_COT_KVHC))
.ForMember(des => des.NGUOITAO_ID, o => o.MapFrom(src => src.NGUOITAO_ID))
.ForMember(des => des.RefTitleOfNGUOITAO_ID, o => o.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI))
.ForMember(des => des.NGAYTAO, o => o.MapFrom(src => src.NGAYTAO));
            // The reverse map copies only the scalar keys and values. The RefTitleOf display
            // strings are not written back onto the entity.
            Mapper.CreateMap<NhomChiTieuChungDTO, C_NHOM_CHITIEU>()
                    .ForMember(des => des.ID, o => o.MapFrom(src => src.ID))
.ForMember(des => des.LOAI_DICHVU_ID, o => o.MapFrom(src => src.LOAI_DICHVU_ID))
.ForMember(des => des.NHOM_CHITIEU_ID_CHA, o => o.MapFrom(src => src.NHOM_CHITIEU_ID_CHA))
.ForMember(des => des.MA_NHOM_CHITIEU, o => o.MapFrom(src => src.MA_NHOM_CHITIEU))
.ForMember(des => des.TEN_NHOM_CHITIEU, o => o.MapFrom(src => src.TEN_NHOM_CHITIEU))
.ForMember(des => des.GHICHU, o => o.MapFrom(src => src.GHICHU))
.ForMember(des => des.STT, o => o.MapFrom(src => src.STT))
.ForMember(des => des.TRANGTHAI, o => o.MapFrom(src => src.TRANGTHAI))
.ForMember(des => des.DONVITINH_ID, o => o.MapFrom(src => src.DONVITINH_ID))
.ForMember(des => des.TEN_COT_KVHC, o => o.MapFrom(src => src.TEN_COT_KVHC))
.ForMember(des => des.NGUOITAO_ID, o => o.MapFrom(src => src.NGUOITAO_ID))
.ForMember(des => des.NGAYTAO, o => o.MapFrom(src => src.NGAYTAO));
        }
    }
}
