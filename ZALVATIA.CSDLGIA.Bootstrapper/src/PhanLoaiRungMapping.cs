/*
 * Registers AutoMapper maps, through the static Mapper API, between the C_PHANLOAI_RUNG entity and
 * two DTOs. PhanLoaiRungConfig must run before any Mapper.Map call on these type pairs. Each
 * CreateMap result first goes through Helpers.IgnoreAll, and the ForMember calls that follow list
 * the members each map fills.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// The read map builds TEN_NGUOI_TAO from the joined ASPNETUSER record as "UserName -
    /// FullName". For example, UserName "admin" and FullName "Admin User" give "admin - Admin
    /// User". The select map renames PHANLOAI_RUNG_ID to id and TEN_PHANLOAI_RUNG to text.
    /// </summary>
    public class PhanLoaiRungMapping
    {
        /// <summary>
        /// Fortmat mapping
        /// </summary>
        public static void PhanLoaiRungConfig()
        {
            //For Select
            Helpers.IgnoreAll<C_PHANLOAI_RUNG, PhanLoaiRungDTOSelect>(Mapper.CreateMap<C_PHANLOAI_RUNG, PhanLoaiRungDTOSelect>())
              .ForMember(des => des.id, mo => mo.MapFrom(src => src.PHANLOAI_RUNG_ID))
              .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_PHANLOAI_RUNG))
              .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            //For Read
            Helpers.IgnoreAll<C_PHANLOAI_RUNG, PhanLoaiRungDTO>(Mapper.CreateMap<C_PHANLOAI_RUNG, PhanLoaiRungDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.PHANLOAI_RUNG_ID))
                .ForMember(des => des.PHANLOAI_RUNG_ID, mo => mo.MapFrom(src => src.PHANLOAI_RUNG_ID))
                .ForMember(des => des.MA_PHANLOAI_RUNG, mo => mo.MapFrom(src => src.MA_PHANLOAI_RUNG))
                .ForMember(des => des.TEN_PHANLOAI_RUNG, mo => mo.MapFrom(src => src.TEN_PHANLOAI_RUNG))
                .ForMember(des => des.GHI_CHU, mo => mo.MapFrom(src => src.GHI_CHU))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO,
                    mo => mo.MapFrom(src => (src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName)))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));

            // The reverse map, from DTO to entity, lists six members. It leaves out
            // PHANLOAI_RUNG_ID, Id, STT and TEN_NGUOI_TAO, so these ForMember calls copy no key,
            // order or joined user name from the DTO into the entity.
            Helpers.IgnoreAll<PhanLoaiRungDTO, C_PHANLOAI_RUNG>(Mapper.CreateMap<PhanLoaiRungDTO, C_PHANLOAI_RUNG>())
                .ForMember(des => des.MA_PHANLOAI_RUNG, mo => mo.MapFrom(src => src.MA_PHANLOAI_RUNG))
                .ForMember(des => des.TEN_PHANLOAI_RUNG, mo => mo.MapFrom(src => src.TEN_PHANLOAI_RUNG))
                .ForMember(des => des.GHI_CHU, mo => mo.MapFrom(src => src.GHI_CHU))
               .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
               .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
               .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));
        }
    }
}
