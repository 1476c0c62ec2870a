/*
 * Registers AutoMapper maps for C_TUOI_RUNG through the static Mapper API: a reduced select-list
 * shape, a full DTO and a mapping from that DTO back to the entity. TuoiCayConfig has to run
 * before any Mapper.Map call between these types, because the maps only exist once it has run.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
using DryIoc;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class TuoiCayMapping
    {
        public static void TuoiCayConfig()
        {
            // The map is passed through Helpers.IgnoreAll first, and only then gets its id, text
            // and TRANG_THAI members.
            Helpers.IgnoreAll<C_TUOI_RUNG, TuoiCayDTOSelect>(
                    Mapper.CreateMap<C_TUOI_RUNG, TuoiCayDTOSelect>())
                   .ForMember(des => des.id, mo => mo.MapFrom(src => src.TUOI_RUNG_ID))
                   .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_TUOI_RUNG))
                   .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Id and TUOI_RUNG_ID both take the same key, so either one identifies the row.
            Mapper.CreateMap<C_TUOI_RUNG, TuoiCayDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.TUOI_RUNG_ID))
                .ForMember(des => des.TUOI_RUNG_ID, mo => mo.MapFrom(src => src.TUOI_RUNG_ID))
                .ForMember(des => des.MA_TUOI_RUNG, mo => mo.MapFrom(src => src.MA_TUOI_RUNG))
                .ForMember(des => des.TEN_TUOI_RUNG, mo => mo.MapFrom(src => src.TEN_TUOI_RUNG))
                .ForMember(des => des.GHI_CHU, mo => mo.MapFrom(src => src.GHI_CHU))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));


                    // Id and TEN_NGUOI_TAO are not listed here, so they are not mapped back
                    // explicitly.
                    Mapper.CreateMap<TuoiCayDTO, C_TUOI_RUNG>()
                .ForMember(des => des.TUOI_RUNG_ID, mo => mo.MapFrom(src => src.TUOI_RUNG_ID))
                .ForMember(des => des.MA_TUOI_RUNG, mo => mo.MapFrom(src => src.MA_TUOI_RUNG))
                .ForMember(des => des.TEN_TUOI_RUNG, mo => mo.MapFrom(src => src.TEN_TUOI_RUNG))
                .ForMember(des => des.GHI_CHU, mo => mo.MapFrom(src => src.GHI_CHU))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));
        }
    }
}
