/*
 * Registers three AutoMapper maps for the C_LOAI_DOTHI entity on the static Mapper: one to
 * LoaiXaDTOSelect with id and text fields, one to LoaiXaDTO, and one from LoaiXaDTO back to the
 * entity, renaming the DOTHI columns to XA members. LoaiXaConfig must run during startup before
 * any Mapper.Map call on these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiXaMapping
    {
        public static void LoaiXaConfig()
        {
            // Concatenating with an empty string turns a null TEN_LOAI_DOTHI into "", so text is
            // never null.
            Helpers.IgnoreAll<C_LOAI_DOTHI, LoaiXaDTOSelect>(Mapper.CreateMap<C_LOAI_DOTHI, LoaiXaDTOSelect>()).ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_DOTHI_ID))
                    .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_DOTHI + ""));
            // The entity key fills both Id and LOAI_XA_ID, and the creator name is read through
            // the ASPNETUSER navigation property.
            Mapper.CreateMap<C_LOAI_DOTHI, LoaiXaDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.LOAI_DOTHI_ID))
                .ForMember(des => des.LOAI_XA_ID, mo => mo.MapFrom(src => src.LOAI_DOTHI_ID))
                .ForMember(des => des.TEN_LOAI_XA, mo => mo.MapFrom(src => src.TEN_LOAI_DOTHI))
                .ForMember(des => des.MA_LOAI_XA, mo => mo.MapFrom(src => src.MA_LOAI_DOTHI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.LOAI, mo => mo.MapFrom(src => src.LOAI))
                .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.CAP));
            // The reverse map takes the key from LOAI_XA_ID, not Id, so a DTO with only Id set
            // yields the default key.
            Mapper.CreateMap<LoaiXaDTO, C_LOAI_DOTHI>()
                .ForMember(des => des.LOAI_DOTHI_ID, mo => mo.MapFrom(src => src.LOAI_XA_ID))
                .ForMember(des => des.TEN_LOAI_DOTHI, mo => mo.MapFrom(src => src.TEN_LOAI_XA))
                .ForMember(des => des.MA_LOAI_DOTHI, mo => mo.MapFrom(src => src.MA_LOAI_XA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.LOAI, mo => mo.MapFrom(src => src.LOAI))
                .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.CAP));
        }
    }
}
