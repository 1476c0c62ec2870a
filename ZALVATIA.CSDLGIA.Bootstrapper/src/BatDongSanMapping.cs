/*
 * Registers, in AutoMapper's global static configuration, a map from INTE_BAT_DONG_SAN to
 * BatDongSanDTO and its reverse. BatDongSanConfig must run before Mapper.Map is used for either
 * pair.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public static class BatDongSanMapping
    {
        public static void BatDongSanConfig()
        {
            // The new map goes through Helpers.IgnoreAll first, and the member rules are chained
            // onto what it returns. Each rule copies the same-named property except ID, which
            // lands in Id.
            Helpers.IgnoreAll<INTE_BAT_DONG_SAN, BatDongSanDTO>(Mapper.CreateMap<INTE_BAT_DONG_SAN, BatDongSanDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN, mo => mo.MapFrom(src => src.TEN))
                .ForMember(des => des.TINH, mo => mo.MapFrom(src => src.TINH))
                .ForMember(des => des.HUYEN, mo => mo.MapFrom(src => src.HUYEN))
                .ForMember(des => des.PHE_DUYET, mo => mo.MapFrom(src => src.PHE_DUYET))
                .ForMember(des => des.DON_GIA, mo => mo.MapFrom(src => src.DON_GIA))
                .ForMember(des => des.THONG_SO_KY_THUAT, mo => mo.MapFrom(src => src.THONG_SO_KY_THUAT))
                .ForMember(des => des.XA, mo => mo.MapFrom(src => src.XA))
                .ForMember(des => des.NGAY_THU_THAP, mo => mo.MapFrom(src => src.NGAY_THU_THAP));

            // The reverse direction has no member rules, so it relies only on AutoMapper's name
            // matching.
            Mapper.CreateMap<BatDongSanDTO, INTE_BAT_DONG_SAN>();
        }
    }
}
