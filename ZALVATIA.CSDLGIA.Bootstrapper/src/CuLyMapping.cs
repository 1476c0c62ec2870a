/*
 * Registers AutoMapper maps for the C_CU_LY entity: a short selection form, a full read form, and
 * a map from the full DTO back to the entity, all held in the static Mapper configuration.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class CuLyMapping
    {
        /// <summary>
        /// Must run before any Mapper.Map call between these types, because the maps exist only
        /// once this method has run.
        /// </summary>
        public static void CuLyConfig()
        {
            // The map goes through Helpers.IgnoreAll first, and then only text, id and TRANG_THAI
            // get explicit sources.
            Helpers.IgnoreAll<C_CU_LY, CuLyDTOSelect>(Mapper.CreateMap<C_CU_LY, CuLyDTOSelect>())
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_CU_LY))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.CU_LY_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // TEN_NGUOI_TAO joins the creator's UserName and FullName with " - ", so "u1" and
            // "User One" become "u1 - User One".
            Mapper.CreateMap<C_CU_LY, CuLyDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.CU_LY_ID))
                .ForMember(des => des.MA_CU_LY, mo => mo.MapFrom(src => src.MA_CU_LY))
                .ForMember(des => des.TEN_CU_LY, mo => mo.MapFrom(src => src.TEN_CU_LY))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));

            // No member here maps from Id to CU_LY_ID.
            Mapper.CreateMap<CuLyDTO, C_CU_LY>()
                .ForMember(des => des.MA_CU_LY, mo => mo.MapFrom(src => src.MA_CU_LY))
                .ForMember(des => des.TEN_CU_LY, mo => mo.MapFrom(src => src.TEN_CU_LY))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO));
        }
    }
}
