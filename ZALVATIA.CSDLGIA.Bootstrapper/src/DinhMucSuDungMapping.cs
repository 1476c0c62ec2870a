/*
 * Registers AutoMapper maps between the C_DINHMUC_SUDUNG entity and two DTO shapes through the
 * static Mapper API, so DinhMucSuDungConfig must run before any Mapper.Map call that uses these
 * type pairs. One map builds a lightweight id/text shape, one reads the full entity into
 * DinhMucSuDungDTO, and one copies a DinhMucSuDungDTO back onto an entity.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DinhMucSuDungMapping
    {
        public static void DinhMucSuDungConfig()
        {


            // The map is passed through Helpers.IgnoreAll before the three explicit members, so
            // text comes from TEN_DINHMUC and id from ID.
            Helpers.IgnoreAll<C_DINHMUC_SUDUNG, DinhMucSuDungDTOSelect>(Mapper.CreateMap<C_DINHMUC_SUDUNG, DinhMucSuDungDTOSelect>())
             .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
             .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
             .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DINHMUC));


            // TEN_NGUOI_TAO reads through the ASPNETUSER navigation, so that user must be
            // reachable when mapping. For example, UserName "u1" and FullName "Full" give "u1 -
            // Full".
            Mapper.CreateMap<C_DINHMUC_SUDUNG, DinhMucSuDungDTO>()
                   .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                   .ForMember(des => des.TEN_DINHMUC, mo => mo.MapFrom(src => src.TEN_DINHMUC))
                   .ForMember(des => des.MA_DINHMUC, mo => mo.MapFrom(src => src.MA_DINHMUC))
                   .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                   .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                   .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                   .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO))
                   .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA));

            // The explicit rules here set no ID, and the entity has no counterpart for
            // TEN_NGUOI_TAO.
            Mapper.CreateMap<DinhMucSuDungDTO, C_DINHMUC_SUDUNG>()
                 .ForMember(des => des.TEN_DINHMUC, mo => mo.MapFrom(src => src.TEN_DINHMUC))
                 .ForMember(des => des.MA_DINHMUC, mo => mo.MapFrom(src => src.MA_DINHMUC))
                 .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                 .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                 .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO))
                 .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA));


        }
    }
}
