/*
 * Registers three AutoMapper maps on the static Mapper, linking the C_BAC_HANG entity to two DTO
 * shapes and one DTO back to the entity. BacHangConfig must run before any Mapper.Map call for
 * these type pairs. Each map is built by chaining ForMember calls.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class BacHangMapping
    {
        public static void BacHangConfig()
        {
            #region C_BAC_HANG => BacHangDTOSelect
            // The text field joins code and name with a hyphen and no spaces, so MA_BAC_HANG "A1"
            // and TEN_BAC_HANG "Gold" give "A1-Gold". The id field takes BAC_HANG_ID.
            Helpers.IgnoreAll<C_BAC_HANG, BacHangDTOSelect>(
                Mapper.CreateMap<C_BAC_HANG, BacHangDTOSelect>())
                .ForMember(des => des.text, mo => mo.MapFrom(src => string.Concat(src.MA_BAC_HANG, "-", src.TEN_BAC_HANG)))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.BAC_HANG_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                ;
            #endregion
            #region C_BAC_HANG => BacHangDTO
            // TEN_NGUOI_TAO is read through the related ASPNETUSER. string.Concat treats a null
            // part as empty, so UserName "nv01" with FullName null gives "nv01 - ".
            Mapper.CreateMap<C_BAC_HANG, BacHangDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.BAC_HANG_ID))
                .ForMember(des => des.MA_BAC_HANG, mo => mo.MapFrom(src => src.MA_BAC_HANG))
                .ForMember(des => des.TEN_BAC_HANG, mo => mo.MapFrom(src => src.TEN_BAC_HANG))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => string.Concat( src.ASPNETUSER.UserName, " - " , src.ASPNETUSER.FullName)))
                ;
            #endregion
            #region BacHangDTO => C_BAC_HANG
            // No line maps Id back to BAC_HANG_ID. NGUOI_TAO is copied as is, unlike the display
            // text built in the forward map.
            Mapper.CreateMap<BacHangDTO, C_BAC_HANG>()
                .ForMember(des => des.MA_BAC_HANG, mo => mo.MapFrom(src => src.MA_BAC_HANG))
                .ForMember(des => des.TEN_BAC_HANG, mo => mo.MapFrom(src => src.TEN_BAC_HANG))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                ;
            #endregion
        }
    }
}
