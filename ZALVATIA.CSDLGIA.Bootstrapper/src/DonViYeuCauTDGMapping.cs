/*
 * Registers three AutoMapper maps between TDG_C_DONVI_YEUCAU and two DTOs: a short id/text form, a
 * full form, and the full form back to the entity. DonViYeuCauTDGConfig must run before any
 * Mapper.Map call on these type pairs, because they live only in the static Mapper configuration.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DonViYeuCauTDGMapping
    {
        public static void DonViYeuCauTDGConfig()
        {
            // The short form copies ID into the lowercase id member and TEN_DONVI_YEUCAU into
            // text, and keeps TRANGTHAI.
            Mapper.CreateMap<TDG_C_DONVI_YEUCAU, DonViYeuCauTDGDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DONVI_YEUCAU))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI));
            // TEN_NGUOITAO joins the creator's UserName and FullName through the ASPNETUSER
            // navigation, so UserName "u1" and FullName "Admin" give "u1 - Admin".
            Mapper.CreateMap<TDG_C_DONVI_YEUCAU, DonViYeuCauTDGDTO>()
                .ForMember(des => des.MA_DONVI_YEUCAU, mo => mo.MapFrom(src => src.MA_DONVI_YEUCAU))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_DONVI_YEUCAU, mo => mo.MapFrom(src => src.TEN_DONVI_YEUCAU))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.TEN_NGUOITAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
            // The reverse map copies Id into ID. Members not listed fall back to AutoMapper's
            // same-name matching.
            Mapper.CreateMap<DonViYeuCauTDGDTO, TDG_C_DONVI_YEUCAU>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.TEN_DONVI_YEUCAU, mo => mo.MapFrom(src => src.TEN_DONVI_YEUCAU))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }
    }
}
