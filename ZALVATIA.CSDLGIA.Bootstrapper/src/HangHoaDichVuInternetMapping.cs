/*
 * Registers, in AutoMapper's global static configuration, a map from INTE_HANG_HOA_DICH_VU to
 * HangHoaDichVuInternetDTO and its reverse. HangHoaDichVuMappingConfig must run before Mapper.Map
 * is used for either pair.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public static class HangHoaDichVuInternetMapping
    {
        public static void HangHoaDichVuMappingConfig()
        {
            // Helpers.IgnoreAll receives the new map before the member rules are chained on. Every
            // rule copies the same-named property except ID, which goes to Id.
            Helpers.IgnoreAll<INTE_HANG_HOA_DICH_VU, HangHoaDichVuInternetDTO>(Mapper.CreateMap<INTE_HANG_HOA_DICH_VU, HangHoaDichVuInternetDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN, mo => mo.MapFrom(src => src.TEN))
                .ForMember(des => des.PHAN_LOAI, mo => mo.MapFrom(src => src.PHAN_LOAI))
                .ForMember(des => des.PHE_DUYET, mo => mo.MapFrom(src => src.PHE_DUYET))
                .ForMember(des => des.THONG_SO_KY_THUAT, mo => mo.MapFrom(src => src.THONG_SO_KY_THUAT))
                .ForMember(des => des.NGUON_DU_LIEU, mo => mo.MapFrom(src => src.NGUON_DU_LIEU))
                .ForMember(des => des.NGAY_THU_THAP, mo => mo.MapFrom(src => src.NGAY_THU_THAP))
                .ForMember(des => des.DON_GIA, mo => mo.MapFrom(src => src.DON_GIA));
            // Without ForMember rules, this reverse map fills the entity's properties by
            // AutoMapper's name matching alone.
            Mapper.CreateMap<HangHoaDichVuInternetDTO, INTE_HANG_HOA_DICH_VU>();
        }
    }
}
