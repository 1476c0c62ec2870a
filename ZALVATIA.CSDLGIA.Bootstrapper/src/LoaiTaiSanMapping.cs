/*
 * Registers three AutoMapper maps for C_LOAI_TAI_SAN on the static Mapper: entity to a short
 * id/text DTO, entity to the full LoaiTaiSanDTO, and that DTO back to the entity. The static
 * configuration is shared process-wide, so LoaiTaiSanConfig must run before any Mapper.Map call
 * between these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiTaiSanMapping
    {
        /// <summary>
        /// Each CreateMap call registers into the global static configuration, so these maps exist
        /// only after this method has run.
        /// </summary>
        public static void LoaiTaiSanConfig()
        {
            // The key becomes id and the name becomes text, with status carried alongside.
            Mapper.CreateMap<C_LOAI_TAI_SAN, LoaiTaiSanDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_TAI_SAN_ID)).ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.text, mo => mo.MapFrom(src =>src.TEN_LOAI_TAI_SAN));

           

            // Id and LOAI_TAI_SAN_ID both receive the same key. TEN_NGUOI_TAO joins the related
            // ASPNETUSER's fields, e.g. UserName "admin" and FullName "Admin User" give "admin -
            // Admin User".
            Mapper.CreateMap<C_LOAI_TAI_SAN, LoaiTaiSanDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.LOAI_TAI_SAN_ID))               
                .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))                
                .ForMember(des => des.LOAI_TAI_SAN_ID, mo => mo.MapFrom(src => src.LOAI_TAI_SAN_ID))          
                .ForMember(des => des.TEN_LOAI_TAI_SAN, mo => mo.MapFrom(src => src.TEN_LOAI_TAI_SAN))
                .ForMember(des => des.MA_LOAI_TAI_SAN, mo => mo.MapFrom(src => src.MA_LOAI_TAI_SAN))               
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));
            // Id and TEN_NGUOI_TAO are not listed here. Unlisted destination members fall back to
            // AutoMapper's same-name matching.
            Mapper.CreateMap<LoaiTaiSanDTO, C_LOAI_TAI_SAN>()
                .ForMember(des => des.LOAI_TAI_SAN_ID, mo => mo.MapFrom(src => src.LOAI_TAI_SAN_ID))
                .ForMember(des => des.TEN_LOAI_TAI_SAN, mo => mo.MapFrom(src => src.TEN_LOAI_TAI_SAN))
                .ForMember(des => des.MA_LOAI_TAI_SAN, mo => mo.MapFrom(src => src.MA_LOAI_TAI_SAN))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHICHU))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO));

           
        }
    }
}
