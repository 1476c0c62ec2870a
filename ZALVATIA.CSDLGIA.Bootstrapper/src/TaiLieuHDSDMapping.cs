/*
 * Registers AutoMapper maps in the static Mapper configuration for user-guide documents and their
 * stored files. The one static method must run before any Mapper.Map call on these type pairs.
 * Entity-to-DTO maps feed listing and editing, a DTO-to-entity map serves saving, and the file
 * maps turn stored bytes into text and carry a file name onto a document DTO.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Text;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class TaiLieuHDSDMapping
    {
        public static void TaiLieuHDSDConfig()
        {
            #region Select
            // Appending "" turns a null TEN_TAILIEU into an empty string, so the select option's
            // text is never null.
            Mapper.CreateMap<TAILIEU_HDSD, TaiLieuHDSDDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_TAILIEU + ""));
            #endregion

            #region dto -> TaiLieuHDSD, Thêm,Sửa tài liệu

            // The creator name is read through the ASPNETUSER relation, and FILE_NAME is not set
            // in this direction.
            Mapper.CreateMap<TAILIEU_HDSD, TaiLieuHDSDDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_TAILIEU, mo => mo.MapFrom(src => src.TEN_TAILIEU))
                .ForMember(des => des.LOAI_TAILIEU, mo => mo.MapFrom(src => src.LOAI_TAILIEU))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // Going back to the entity, ID and FILE_NAME are written, while TEN_NGUOI_TAO has no
            // target and is dropped.
            Helpers.IgnoreAll<TaiLieuHDSDDTO, TAILIEU_HDSD>(Mapper.CreateMap<TaiLieuHDSDDTO, TAILIEU_HDSD>())
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.FILE_NAME, mo => mo.MapFrom(src => src.FILE_NAME))
                .ForMember(des => des.TEN_TAILIEU, mo => mo.MapFrom(src => src.TEN_TAILIEU))
                .ForMember(des => des.LOAI_TAILIEU, mo => mo.MapFrom(src => src.LOAI_TAILIEU))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
            #endregion

            #region C_FILE -> FileHDSDDTO   File hướng dẫn sử dụng
            // AfterMap runs after the member maps and decodes DATA_FILE byte by byte as ASCII. A
            // three-byte array gives a three-character string, and an empty array gives "".
            Helpers.IgnoreAll<C_FILE, FileHDSDDTO>(
                Mapper.CreateMap<C_FILE, FileHDSDDTO>())
                    .ForMember(des => des.TAILIEU_HDSD_ID, mo => mo.MapFrom(src => (int)src.TL_HDSD_ID))
                    .ForMember(des => des.FILE_NAME, mo => mo.MapFrom(src => src.TEN_FILE == null ? "" : src.TEN_FILE))
                    .AfterMap((src, des) => { des.FILE_DATA = src.DATA_FILE.Length > 0 ? Encoding.ASCII.GetString(src.DATA_FILE) : ""; });
            #endregion

            #region FileHDSDDTO -> TaiLieuHDSDDTO      Copy file hướng dẫn sử dụng
            // Only FILE_NAME is mapped, so a file's name can be copied onto a document DTO.
            Helpers.IgnoreAll<FileHDSDDTO, TaiLieuHDSDDTO>(
            Mapper.CreateMap<FileHDSDDTO, TaiLieuHDSDDTO>())
                .ForMember(des => des.FILE_NAME, mo => mo.MapFrom(src => src.FILE_NAME));
            #endregion
        }
    }
}
