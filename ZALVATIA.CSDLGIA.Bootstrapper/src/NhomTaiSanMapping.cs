/*
 * Registers three maps on AutoMapper's static Mapper for C_NHOM_TAI_SAN: one to a select DTO
 * holding only id and text, one to the full NhomTaiSanDTO, and one from that DTO back to the
 * entity. NhomTaiSanConfig must run before any Mapper.Map call between these types, because the
 * static configuration has no map for them until these CreateMap calls register one.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
   public class NhomTaiSanMapping
    {
        public static void NhomTaiSanConfig()
        {
            Mapper.CreateMap<C_NHOM_TAI_SAN, NhomTaiSanDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.NHOM_TAI_SAN_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_NHOM_TAI_SAN));

            Mapper.CreateMap<C_NHOM_TAI_SAN, NhomTaiSanDTO>()
                .ForMember(des => des.Id, mo => { mo.MapFrom(src => src.NHOM_TAI_SAN_ID); })
                .ForMember(des => des.MA_NHOM_TAI_SAN, mo => { mo.MapFrom(src => src.MA_NHOM_TAI_SAN); })
                .ForMember(des => des.TEN_NHOM_TAI_SAN, mo => { mo.MapFrom(src => src.TEN_NHOM_TAI_SAN); })
               .ForMember(des => des.TRANG_THAI, mo => { mo.MapFrom(src => src.TRANG_THAI); })
                .ForMember(des => des.NGAY_TAO, mo => { mo.MapFrom(src => src.NGAY_TAO); })
                .ForMember(des => des.TEN_NGUOI_TAO, mo => { mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName); });

            // The reverse map reads the key from the DTO's NHOM_TAI_SAN_ID member rather than Id,
            // and writes NGUOI_TAO rather than the TEN_NGUOI_TAO label.
            Mapper.CreateMap<NhomTaiSanDTO, C_NHOM_TAI_SAN>()
            .ForMember(des => des.NHOM_TAI_SAN_ID, mo => { mo.MapFrom(src => src.NHOM_TAI_SAN_ID); })
               .ForMember(des => des.MA_NHOM_TAI_SAN, mo => { mo.MapFrom(src => src.MA_NHOM_TAI_SAN); })
                .ForMember(des => des.TEN_NHOM_TAI_SAN, mo => { mo.MapFrom(src => src.TEN_NHOM_TAI_SAN); })
               .ForMember(des => des.TRANG_THAI, mo => { mo.MapFrom(src => src.TRANG_THAI); })
                .ForMember(des => des.NGAY_TAO, mo => { mo.MapFrom(src => src.NGAY_TAO); })
                 .ForMember(des => des.NGUOI_TAO, mo => { mo.MapFrom(src => src.NGUOI_TAO); });


        }
    }
}
