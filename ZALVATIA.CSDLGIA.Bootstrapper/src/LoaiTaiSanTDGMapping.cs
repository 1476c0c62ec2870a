/*
 * Registers three AutoMapper maps on the static Mapper for C_LOAI_TAI_SAN_TDG: one to the
 * select-list DTO, one to the full DTO, and one from the full DTO back to the entity. The maps
 * exist only after LoaiTaiSanTDGConfig has run, so it must be called before any Mapper.Map between
 * these types. The select map first passes through Helpers.IgnoreAll, then sets only id, text and
 * TRANG_THAI. The entity-to-DTO map builds TEN_NGUOI_TAO from the linked ASPNETUSER, so UserName
 * "u1" and FullName "Name" give "u1 - Name".
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Holds no state; its single static method writes its maps into AutoMapper's global
    /// configuration. In the DTO-to-entity map, Id and TEN_NGUOI_TAO are not among the configured
    /// members, while NGUOI_TAO is copied directly.
    /// </summary>
    public class LoaiTaiSanTDGMapping
    {
        /// <summary>
        /// Cấu hình Mapping giữa LoaiTaiSanTDG và LoaiTaiSanTDGDTO
        /// </summary>
        public static void LoaiTaiSanTDGConfig()
        {
            //Config Mapping giữa LoaiTaiSanTDG và LoaiTaiSanSelect
            Helpers.IgnoreAll<C_LOAI_TAI_SAN_TDG, LoaiTaiSanTDGDTOSelect>(Mapper.CreateMap<C_LOAI_TAI_SAN_TDG, LoaiTaiSanTDGDTOSelect>())
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TDG_TEN_LOAI_TAI_SAN))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.TDG_LOAI_TAI_SAN_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            //Config Mapping giữa Entity to Dto
            Mapper.CreateMap<C_LOAI_TAI_SAN_TDG, LoaiTaiSanTDGDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.TDG_LOAI_TAI_SAN_ID))
                .ForMember(des => des.TDG_MA_LOAI_TAI_SAN, mo => mo.MapFrom(src => src.TDG_MA_LOAI_TAI_SAN))
                .ForMember(des => des.TDG_TEN_LOAI_TAI_SAN, mo => mo.MapFrom(src => src.TDG_TEN_LOAI_TAI_SAN))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));

            //Config Mapping giữa Dto to Entity
            Mapper.CreateMap<LoaiTaiSanTDGDTO, C_LOAI_TAI_SAN_TDG>()
                .ForMember(des => des.TDG_MA_LOAI_TAI_SAN, mo => mo.MapFrom(src => src.TDG_MA_LOAI_TAI_SAN))
                .ForMember(des => des.TDG_TEN_LOAI_TAI_SAN, mo => mo.MapFrom(src => src.TDG_TEN_LOAI_TAI_SAN))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO));
        }
    }
}
