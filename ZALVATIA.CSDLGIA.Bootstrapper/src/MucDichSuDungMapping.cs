/*
 * Registers three AutoMapper maps in the static Mapper configuration: C_MUCDICH_SUDUNG to a select
 * DTO, C_MUCDICH_SUDUNG to the full MucDichSuDungDTO, and that DTO back to the entity.
 * MucDichSuDungConfig must run once before any Mapper.Map call between these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class MucDichSuDungMapping
    {
        public static void MucDichSuDungConfig()
        {
            // The select map goes through Helpers.IgnoreAll first, then explicitly fills only id,
            // TRANGTHAI and text, with text taken from TEN_MUCDICH.
            Helpers.IgnoreAll(Mapper.CreateMap<C_MUCDICH_SUDUNG, MucDichSuDungDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_MUCDICH));

            Mapper.CreateMap<C_MUCDICH_SUDUNG, MucDichSuDungDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_MUCDICH, mo => mo.MapFrom(src => src.TEN_MUCDICH))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.MA_MUCDICH, mo => mo.MapFrom(src => src.MA_MUCDICH));

            // The reverse map has no explicit rule for Id or TEN_NGUOI_TAO, so the joined user
            // string is not split back onto the entity.
            Mapper.CreateMap<MucDichSuDungDTO, C_MUCDICH_SUDUNG>()
                .ForMember(des => des.TEN_MUCDICH, mo => mo.MapFrom(src => src.TEN_MUCDICH))
                .ForMember(des => des.MA_MUCDICH, mo => mo.MapFrom(src => src.MA_MUCDICH))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }
    }
}
