/*
 * Registers three AutoMapper maps for attached-file records on the static Mapper: entity to a
 * two-member select DTO, entity to a full DTO with display titles, and the full DTO back to the
 * entity. HoSoFileDinhKemConfig must run before any Mapper.Map call that uses these type pairs,
 * since the maps are only created there.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class HoSoFileDinhKemMapping
    {
        #region Configuration Method
        public static void HoSoFileDinhKemConfig()
        {
            // The select map goes through Helpers.IgnoreAll before id and text are set.
            // Concatenating "" onto TEN_FILE_DINHKEM turns a null name into an empty string, so
            // text is never null.
            Helpers.IgnoreAll<HOSO_FILE_DINHKEM,HoSoFileDinhKemDTOSelect>(
                Mapper.CreateMap<HOSO_FILE_DINHKEM, HoSoFileDinhKemDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_FILE_DINHKEM+ ""));

            // Besides copying the columns one to one, this map flattens two related records into
            // display titles. RefTitleOfHSVB_ID comes from HOSO_VANBAN and RefTitleOfNGUOITAO_ID
            // from S_NGUOIDUNG.
            Mapper.CreateMap<HOSO_FILE_DINHKEM, HoSoFileDinhKemDTO>()
                 .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                 .ForMember(des => des.HSVB_ID, mo => mo.MapFrom(src => src.HSVB_ID))
                 .ForMember(des => des.RefTitleOfHSVB_ID, mo => mo.MapFrom(src => src.HOSO_VANBAN.TEN_HSVB))
                 .ForMember(des => des.FILE_PATH, mo => mo.MapFrom(src => src.FILE_PATH))
                 .ForMember(des => des.FILE_EXT, mo => mo.MapFrom(src => src.FILE_EXT))
                 .ForMember(des => des.FILE_XTYPE, mo => mo.MapFrom(src => src.FILE_XTYPE))
                 .ForMember(des => des.FILE_LENGTH, mo => mo.MapFrom(src => src.FILE_LENGTH))
                 .ForMember(des => des.TEN_FILE_DINHKEM, mo => mo.MapFrom(src => src.TEN_FILE_DINHKEM))
                 .ForMember(des => des.TOMTAT, mo => mo.MapFrom(src => src.TOMTAT))
                 .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
                 .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                 .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                 .ForMember(des => des.RefTitleOfNGUOITAO_ID, mo => mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI))
                 .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // The reverse map copies the same columns back to the entity but not the two RefTitle
            // display values. The related records are linked only through HSVB_ID and NGUOITAO_ID.
            Mapper.CreateMap<HoSoFileDinhKemDTO, HOSO_FILE_DINHKEM>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.HSVB_ID, mo => mo.MapFrom(src => src.HSVB_ID))
                .ForMember(des => des.FILE_PATH, mo => mo.MapFrom(src => src.FILE_PATH))
                .ForMember(des => des.FILE_EXT, mo => mo.MapFrom(src => src.FILE_EXT))
                .ForMember(des => des.FILE_XTYPE, mo => mo.MapFrom(src => src.FILE_XTYPE))
                .ForMember(des => des.FILE_LENGTH, mo => mo.MapFrom(src => src.FILE_LENGTH))
                .ForMember(des => des.TEN_FILE_DINHKEM, mo => mo.MapFrom(src => src.TEN_FILE_DINHKEM))
                .ForMember(des => des.TOMTAT, mo => mo.MapFrom(src => src.TOMTAT))
                .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }

        #endregion
    }
}
