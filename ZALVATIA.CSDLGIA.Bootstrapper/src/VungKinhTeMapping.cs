/*
 * Registers three AutoMapper maps for the region entity DAT_C_VUNG through the static Mapper API:
 * a slim id/text form, a full DTO with display titles taken from related records, and a map from
 * that DTO back to the entity. VungKinhTeConfig must run before any Mapper.Map call between these
 * types, or no map for them will be registered.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class VungKinhTeMapping
    {
        public static void VungKinhTeConfig()
        {
            // The map is passed through Helpers.IgnoreAll before its two members are set, so only
            // id and text are configured explicitly here.
            Helpers.IgnoreAll<DAT_C_VUNG, VungKinhTeDTOSelect>(Mapper.CreateMap<DAT_C_VUNG, VungKinhTeDTOSelect>())
                .ForMember(des => des.id, mo =>
                    {
                        mo.MapFrom(src => src.ID);
                    })
                .ForMember(des => des.text, mo =>
                {
                    // Adding "" makes text a string even when TEN_VUNG is null, because C#
                    // concatenation turns null into "".
                    mo.MapFrom(src => src.TEN_VUNG + "");
                });

            Mapper.CreateMap<DAT_C_VUNG, VungKinhTeDTO>()
                .ForMember(des => des.ID, mo =>
                {
                    mo.MapFrom(src => src.ID);
                })
                .ForMember(des => des.NHOM_ID, mo =>
                {
                    mo.MapFrom(src => src.NHOM_ID);
                })
                .ForMember(des => des.RefTitleOfNHOM_ID, mo =>
                {
                    // This flattens a related record's title into the DTO, so the DAT_C_NHOM
                    // navigation property must be loaded for a group name to appear.
                    mo.MapFrom(src => src.DAT_C_NHOM.TEN_NHOM);
                })
                .ForMember(des => des.MA_VUNG, mo =>
                {
                    mo.MapFrom(src => src.MA_VUNG);
                })
                .ForMember(des => des.TEN_VUNG, mo =>
                {
                    mo.MapFrom(src => src.TEN_VUNG);
                })
                .ForMember(des => des.GHICHU, mo =>
                {
                    mo.MapFrom(src => src.GHICHU);
                })
                .ForMember(des => des.STT, mo =>
                {
                    mo.MapFrom(src => src.STT);
                })
                .ForMember(des => des.TRANGTHAI, mo =>
                {
                    mo.MapFrom(src => src.TRANGTHAI);
                })
                .ForMember(des => des.NGUOITAO_ID, mo =>
                {
                    mo.MapFrom(src => src.NGUOITAO_ID);
                })
                .ForMember(des => des.RefTitleOfNGUOITAO_ID, mo =>
                {
                    // This takes the creator's name from the S_NGUOIDUNG navigation, which has the
                    // same loading need as the group title.
                    mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI);
                })
                .ForMember(des => des.NGAYTAO, mo =>
                {
                    mo.MapFrom(src => src.NGAYTAO);
                });

            // The reverse map carries the key columns NHOM_ID and NGUOITAO_ID instead of the
            // RefTitleOf display titles, so the related records are linked by ID alone.
            Mapper.CreateMap<VungKinhTeDTO, DAT_C_VUNG>()
                .ForMember(des => des.ID, mo =>
                {
                    mo.MapFrom(src => src.ID);
                })
                .ForMember(des => des.NHOM_ID, mo =>
                {
                    mo.MapFrom(src => src.NHOM_ID);
                })
                .ForMember(des => des.MA_VUNG, mo =>
                {
                    mo.MapFrom(src => src.MA_VUNG);
                })
                .ForMember(des => des.TEN_VUNG, mo =>
                {
                    mo.MapFrom(src => src.TEN_VUNG);
                })
                .ForMember(des => des.GHICHU, mo =>
                {
                    mo.MapFrom(src => src.GHICHU);
                })
                .ForMember(des => des.STT, mo =>
                {
                    mo.MapFrom(src => src.STT);
                })
                .ForMember(des => des.TRANGTHAI, mo =>
                {
                    mo.MapFrom(src => src.TRANGTHAI);
                })
                .ForMember(des => des.NGUOITAO_ID, mo =>
                {
                    mo.MapFrom(src => src.NGUOITAO_ID);
                })
                .ForMember(des => des.NGAYTAO, mo =>
                {
                    mo.MapFrom(src => src.NGAYTAO);
                });
        }
    }
}
