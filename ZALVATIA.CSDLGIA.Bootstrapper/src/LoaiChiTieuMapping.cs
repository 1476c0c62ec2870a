/*
 * Registers three AutoMapper maps between the C_LOAI_CHITIEU entity and its DTOs through
 * AutoMapper's static Mapper, so LoaiChiTieuConfig must run before any Mapper.Map call that uses
 * these type pairs. One map builds a short id/text pair from the entity, one builds a full DTO
 * that adds display names from related records, and one copies a full DTO's own columns back onto
 * an entity.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiChiTieuMapping
    {
        public static void LoaiChiTieuConfig()
        {
            // Only id (from ID) and text (from TEN_LOAI_CHITIEU) are set explicitly on the short
            // DTO, after IgnoreAll.
            Mapper.CreateMap<C_LOAI_CHITIEU, LoaiChiTieuChungDTOSelect>().IgnoreAll().ForMember(des => des.id, mo => { mo.MapFrom(src => src.ID); }).ForMember(des => des.text, mo => { mo.MapFrom(src => src.TEN_LOAI_CHITIEU); });
            // Each RefTitleOf field is filled from a navigation property of the entity rather than
            // from a column, so these titles depend on the related records being reachable when
            // mapping runs.
            Mapper.CreateMap<C_LOAI_CHITIEU, LoaiChiTieuChungDTO>()
                .ForMember(des => des.ID, mo => { mo.MapFrom(src => src.ID); })
                .ForMember(des => des.LOAI_DICHVU_ID, mo => { mo.MapFrom(src => src.LOAI_DICHVU_ID); })
                .ForMember(des => des.RefTitleOfLOAI_DICHVU_ID, mo => { mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU); })
                .ForMember(des => des.NHOM_CHITIEU_ID, mo => { mo.MapFrom(src => src.NHOM_CHITIEU_ID); })
                .ForMember(des => des.RefTitleOfNHOM_CHITIEU_ID, mo => { mo.MapFrom(src => src.C_NHOM_CHITIEU.TEN_NHOM_CHITIEU); })
                .ForMember(des => des.LOAI_CHITIEU_ID_CHA, mo => { mo.MapFrom(src => src.LOAI_CHITIEU_ID_CHA); })
                .ForMember(des => des.RefTitleOfLOAI_CHITIEU_ID_CHA, mo => { mo.MapFrom(src => src.C_LOAI_CHITIEU2.TEN_LOAI_CHITIEU); })
                .ForMember(des => des.MA_LOAI_CHITIEU, mo => { mo.MapFrom(src => src.MA_LOAI_CHITIEU); })
                .ForMember(des => des.TEN_LOAI_CHITIEU, mo => { mo.MapFrom(src => src.TEN_LOAI_CHITIEU); })
                .ForMember(des => des.GHICHU, mo => { mo.MapFrom(src => src.GHICHU); })
                .ForMember(des => des.STT, mo => { mo.MapFrom(src => src.STT); })
                .ForMember(des => des.TRANGTHAI, mo => { mo.MapFrom(src => src.TRANGTHAI); })
                .ForMember(des => des.NGUOITAO_ID, mo => { mo.MapFrom(src => src.NGUOITAO_ID); })
                .ForMember(des => des.RefTitleOfNGUOITAO_ID, mo => { mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI); })
                .ForMember(des => des.NGAYTAO, mo => { mo.MapFrom(src => src.NGAYTAO); });
            // The reverse map copies only the ID and column fields; none of the RefTitleOf display
            // names is written back onto the entity.
            Mapper.CreateMap<LoaiChiTieuChungDTO, C_LOAI_CHITIEU>()
              .ForMember(des => des.ID, mo => { mo.MapFrom(src => src.ID); })
              .ForMember(des => des.LOAI_DICHVU_ID, mo => { mo.MapFrom(src => src.LOAI_DICHVU_ID); })
              .ForMember(des => des.NHOM_CHITIEU_ID, mo => { mo.MapFrom(src => src.NHOM_CHITIEU_ID); })
              .ForMember(des => des.LOAI_CHITIEU_ID_CHA, mo => { mo.MapFrom(src => src.LOAI_CHITIEU_ID_CHA); })
              .ForMember(des => des.MA_LOAI_CHITIEU, mo => { mo.MapFrom(src => src.MA_LOAI_CHITIEU); })
              .ForMember(des => des.TEN_LOAI_CHITIEU, mo => { mo.MapFrom(src => src.TEN_LOAI_CHITIEU); })
              .ForMember(des => des.GHICHU, mo => { mo.MapFrom(src => src.GHICHU); })
              .ForMember(des => des.STT, mo => { mo.MapFrom(src => src.STT); })
              .ForMember(des => des.TRANGTHAI, mo => { mo.MapFrom(src => src.TRANGTHAI); })
              .ForMember(des => des.NGUOITAO_ID, mo => { mo.MapFrom(src => src.NGUOITAO_ID); })
              .ForMember(des => des.NGAYTAO, mo => { mo.MapFrom(src => src.NGAYTAO); });
        }
    }
}
