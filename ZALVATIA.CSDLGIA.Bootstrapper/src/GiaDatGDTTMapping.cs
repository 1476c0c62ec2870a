/*
 * Registers AutoMapper maps for D_DULIEU_BANGGIA_GDTTTT records through the static Mapper API.
 * There are three maps: one to a short selection DTO, one to a full DTO that flattens names from
 * related records, and one from the full DTO back to the entity. GiaDatGDTTConfig has to run
 * before any Mapper.Map call between these types, because the static API only maps type pairs it
 * has been given.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class GiaDatGDTTMapping
    {
        public static void GiaDatGDTTConfig()
        {
            Mapper.CreateMap<D_DULIEU_BANGGIA_GDTTTT, GiaDatGDTTDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_TAI_SAN + ""));

            Mapper.CreateMap<D_DULIEU_BANGGIA_GDTTTT, GiaDatGDTTDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.DON_VI_TINH, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_XA))
                .ForMember(des => des.TEN_TINH, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN))
                .ForMember(des => des.TEN_LOAI_BDS, mo => mo.MapFrom(src => src.C_LOAI_BAT_DONG_SAN.TEN_LOAI_BAT_DONG_SAN))
                .ForMember(des => des.TEN_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN1.TEN_DIA_BAN))
                .ForMember(des => des.TEN_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN1.TEN_DIA_BAN))
                .ForMember(des => des.TEN_XA, mo => mo.MapFrom(src => src.C_DIA_BAN2.TEN_DIA_BAN))
                .ForMember(des => des.TEN_NGUOITAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName));


            // The reverse map carries Id back to the entity key; other properties are copied
            // back to the entity only where their names match.
            Mapper.CreateMap<GiaDatGDTTDTO, D_DULIEU_BANGGIA_GDTTTT>()
                .ForMember(des => des.DULIEU_BANGGIA_ID, mo => mo.MapFrom(src => src.Id));
        }
    }
}
