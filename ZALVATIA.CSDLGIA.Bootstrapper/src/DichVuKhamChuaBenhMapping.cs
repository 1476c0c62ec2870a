/*
 * Registers AutoMapper maps on the static Mapper between C_DICHVU_KHAMCHUABENH and two DTO types,
 * plus the way back from DichVuKhamChuaBenhDTO; DichVuKhamChuaBenhConfig must run before
 * Mapper.Map converts these types. Explicit members cover names that differ between the sides,
 * such as TRANGTHAI and TRANG_THAI.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DichVuKhamChuaBenhMapping
    {
        public static void DichVuKhamChuaBenhConfig()
        {
            // The map returned by Helpers.IgnoreAll gets three explicit members, with the select
            // DTO's lower-case text and id taken from TEN_DVKCB and ID.
            Helpers.IgnoreAll<C_DICHVU_KHAMCHUABENH, DichVuKhamChuaBenhDTOSelect>(Mapper.CreateMap<C_DICHVU_KHAMCHUABENH, DichVuKhamChuaBenhDTOSelect>())
                  .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DVKCB))
                  .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                  .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANGTHAI));

            Mapper.CreateMap<C_DICHVU_KHAMCHUABENH, DichVuKhamChuaBenhDTO>()
                  .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                  .ForMember(des => des.MA_DVKCB, mo => mo.MapFrom(src => src.MA_DVKCB))
                  .ForMember(des => des.TEN_DVKCB, mo => mo.MapFrom(src => src.TEN_DVKCB))
                  .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                  .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                  .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAYTAO))
                  .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                  .ForMember(des => des.LOAI_DVKCB, mo => mo.MapFrom(src => src.LOAI_DVKCB));


            // Going back, the creator comes from the DTO's NGUOI_TAO value, not from the composed
            // TEN_NGUOI_TAO label.
            Mapper.CreateMap<DichVuKhamChuaBenhDTO, C_DICHVU_KHAMCHUABENH>()
                  .ForMember(des => des.MA_DVKCB, mo => mo.MapFrom(src => src.MA_DVKCB))
                  .ForMember(des => des.TEN_DVKCB, mo => mo.MapFrom(src => src.TEN_DVKCB))
                  .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                  .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                  .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                  .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                  .ForMember(des => des.LOAI_DVKCB, mo => mo.MapFrom(src => src.LOAI_DVKCB));
        }
    }
}
