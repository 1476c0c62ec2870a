/*
 * Registers three maps for price-type records on AutoMapper's static Mapper: entity to a short
 * id/text pair, entity to a full DTO, and the full DTO back to the entity. LoaiGiaChungConfig must
 * run before any Mapper.Map call between these types, because the mappings exist only once this
 * method has created them.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiGiaChungMapping
    {
        public static void LoaiGiaChungConfig()
        {
            // The id/text pair starts from the map that Helpers.IgnoreAll returns, and then sets
            // only id and text explicitly. Appending "" turns a null name into an empty string, so
            // a record with TEN_LOAIGIA null gets text "".
            Helpers.IgnoreAll<C_LOAI_GIA, LoaiGiaChungDTOSelect>(Mapper.CreateMap<C_LOAI_GIA, LoaiGiaChungDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAIGIA + ""));

            // Both RefTitle members are read through navigation properties (the parent price type
            // and the user record). They therefore depend on those related rows being loaded with
            // the entity.
            Mapper.CreateMap<C_LOAI_GIA, LoaiGiaChungDTO>()
               .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
               .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
               .ForMember(des => des.LOAIGIA_ID_CHA, mo => mo.MapFrom(src => src.LOAIGIA_ID_CHA))
               .ForMember(des => des.RefTitleOfLOAIGIA_ID_CHA, mo => mo.MapFrom(src => src.C_LOAI_GIA2.TEN_LOAIGIA))
               .ForMember(des => des.MA_LOAIGIA, mo => mo.MapFrom(src => src.MA_LOAIGIA))
               .ForMember(des => des.TEN_LOAIGIA, mo => mo.MapFrom(src => src.TEN_LOAIGIA))
               .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
               .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
               .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
               .ForMember(des => des.DULIEU_SO, mo => mo.MapFrom(src => src.DULIEU_SO))
               .ForMember(des => des.DULIEU_REF_ID, mo => mo.MapFrom(src => src.DULIEU_REF_ID))
               .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
               .ForMember(des => des.RefTitleOfNGUOITAO_ID, mo => mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI))
               .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // The reverse map sets only plain columns, so the two RefTitle display names are not
            // copied back to the entity. Any other entity members are left to AutoMapper's default
            // name matching.
            Mapper.CreateMap<LoaiGiaChungDTO, C_LOAI_GIA>()
               .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
               .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
               .ForMember(des => des.LOAIGIA_ID_CHA, mo => mo.MapFrom(src => src.LOAIGIA_ID_CHA))
               .ForMember(des => des.MA_LOAIGIA, mo => mo.MapFrom(src => src.MA_LOAIGIA))
               .ForMember(des => des.TEN_LOAIGIA, mo => mo.MapFrom(src => src.TEN_LOAIGIA))
               .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
               .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
               .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
               .ForMember(des => des.DULIEU_SO, mo => mo.MapFrom(src => src.DULIEU_SO))
               .ForMember(des => des.DULIEU_REF_ID, mo => mo.MapFrom(src => src.DULIEU_REF_ID))
               .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
               .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }
    }
}
