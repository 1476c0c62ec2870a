/*
 * Registers three AutoMapper maps for the administrative-area entity on the global static Mapper:
 * an id/text pair for selection lists, a full DTO that flattens related rows into title fields,
 * and a map from that DTO back to the entity. KhuVucHanhChinhConfig must run before any Mapper.Map
 * call on these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class KhuVucHanhChinhMapping
    {
        public static void KhuVucHanhChinhConfig()
        {
            Mapper.CreateMap<KHUVUC_DD_HC, KhuVucHanhChinhDTOSelect>()
                .IgnoreAll()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_KHUVUC_DD + ""));

            Mapper.CreateMap<KHUVUC_DD_HC, KhuVucHanhChinhDTO>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
                .ForMember(des => des.RefTitleOfLOAI_DICHVU_ID, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
                .ForMember(des => des.KHUVUC_DD_ID_CHA, mo => mo.MapFrom(src => src.KHUVUC_DD_ID_CHA))
                .ForMember(des => des.RefTitleOfKHUVUC_DD_ID_CHA, mo => mo.MapFrom(src => src.KHUVUC_DD_HC2.TEN_KHUVUC_DD))
                .ForMember(des => des.TEN_KHUVUC_DD, mo => mo.MapFrom(src => src.TEN_KHUVUC_DD))
                .ForMember(des => des.MA_KHUVUC_DD, mo => mo.MapFrom(src => src.MA_KHUVUC_DD))
                .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.RefTitleOfNGUOITAO_ID, mo => mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // Only the key and scalar columns are copied back. Navigation properties and
            // RefTitleOf titles are not mapped, so edited titles in the DTO never reach the
            // entity.
            Mapper.CreateMap<KhuVucHanhChinhDTO, KHUVUC_DD_HC>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
                .ForMember(des => des.KHUVUC_DD_ID_CHA, mo => mo.MapFrom(src => src.KHUVUC_DD_ID_CHA))
                .ForMember(des => des.TEN_KHUVUC_DD, mo => mo.MapFrom(src => src.TEN_KHUVUC_DD))
                .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO))
                .ForMember(des => des.MA_KHUVUC_DD, mo => mo.MapFrom(src => src.MA_KHUVUC_DD));
        }
    }
}
