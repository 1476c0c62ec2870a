/*
 * Registers AutoMapper maps for C_THOIGIAN_SUDUNG in the static Mapper: a short select DTO, a full
 * display DTO, and a map from that DTO back to the entity. ThoiGianSuDungConfig must run before
 * any Mapper.Map call between these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class ThoiGianSuDungMapping
    {
        public static void ThoiGianSuDungConfig()
        {
            // The select DTO uses id and text names, taking the key and THOIGIAN_SUDUNG text, with
            // TRANG_THAI alongside.
            Helpers.IgnoreAll<C_THOIGIAN_SUDUNG, ThoiGianSuDungDTOSelect>(Mapper.CreateMap<C_THOIGIAN_SUDUNG, ThoiGianSuDungDTOSelect>())
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.THOIGIAN_SUDUNG))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.THOIGIAN_SUDUNG_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // TEN_NGUOI_TAO joins the creating user's two names, so UserName "abc" with FullName
            // "Le An" gives "abc - Le An".
            Mapper.CreateMap<C_THOIGIAN_SUDUNG, ThoiGianSuDungDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.THOIGIAN_SUDUNG_ID))                
                .ForMember(des => des.MA_THOIGIAN_SUDUNG, mo => mo.MapFrom(src => src.MA_THOIGIAN_SUDUNG))
                .ForMember(des => des.THOIGIAN_SUDUNG, mo => mo.MapFrom(src => src.THOIGIAN_SUDUNG))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, 
                        mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));

            // Unlike the forward map, no member here routes Id to THOIGIAN_SUDUNG_ID, and
            // NGUOI_TAO is copied in place of the joined creator name.
            Mapper.CreateMap<ThoiGianSuDungDTO, C_THOIGIAN_SUDUNG>()                
                .ForMember(des => des.MA_THOIGIAN_SUDUNG, mo => mo.MapFrom(src => src.MA_THOIGIAN_SUDUNG))
                .ForMember(des => des.THOIGIAN_SUDUNG, mo => mo.MapFrom(src => src.THOIGIAN_SUDUNG))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                ;

        }
    }
}
