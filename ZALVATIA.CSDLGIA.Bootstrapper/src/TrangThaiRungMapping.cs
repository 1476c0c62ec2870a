/*
 * Registers three AutoMapper maps on the static Mapper for the C_TRANGTHAI_RUNG entity: two read
 * maps from the entity to DTOs and one write map from TrangThaiRungDTO back to the entity. Because
 * the maps are stored in global static state, TrangThaiRungConfig must run before any code maps
 * between these types.
 */
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    using ZALVATIA.CSDLGIA.Data.Context;
    using ZALVATIA.CSDLGIA.Data.Dto;

    public class TrangThaiRungMapping
    {
        /// <summary>
        /// Each map is first passed through Helpers.IgnoreAll, and the ForMember chain is then
        /// applied to the map that call returns.
        /// </summary>
        public static void TrangThaiRungConfig()
        {
            // This map fills only id, text and TRANG_THAI.
            Helpers.IgnoreAll<C_TRANGTHAI_RUNG, TrangThaiRungDTOSelect>(
                Mapper.CreateMap<C_TRANGTHAI_RUNG, TrangThaiRungDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.TRANGTHAI_RUNG_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_TRANGTHAI_RUNG))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Both Id and TRANGTHAI_RUNG_ID receive the same key. The NHOM_RUNG_ID and
            // TEN_NHOM_RUNG values are read through the C_NHOM_BANG_GIA navigation property.
            Helpers.IgnoreAll<C_TRANGTHAI_RUNG, TrangThaiRungDTO>(
                Mapper.CreateMap<C_TRANGTHAI_RUNG, TrangThaiRungDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.TRANGTHAI_RUNG_ID))
                .ForMember(des => des.TRANGTHAI_RUNG_ID, mo => mo.MapFrom(src => src.TRANGTHAI_RUNG_ID))
                .ForMember(des => des.NHOM_RUNG_ID, mo => mo.MapFrom(src => src.C_NHOM_BANG_GIA.NHOM_BANG_GIA_ID))
                .ForMember(des => des.TEN_NHOM_RUNG, mo => mo.MapFrom(src => src.C_NHOM_BANG_GIA.TEN_NHOM))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.MA_TRANGTHAI_RUNG, mo => mo.MapFrom(src => src.MA_TRANGTHAI_RUNG))
                .ForMember(des => des.TEN_TRANGTHAI_RUNG, mo => mo.MapFrom(src => src.TEN_TRANGTHAI_RUNG))
                .ForMember(des => des.GHI_CHU, mo => mo.MapFrom(src => src.GHI_CHU))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));

            // No ForMember here sets TRANGTHAI_RUNG_ID or STT, and NHOM_RUNG_ID is written to the
            // entity's own column rather than through the navigation property.
            Helpers.IgnoreAll<TrangThaiRungDTO, C_TRANGTHAI_RUNG>(
                Mapper.CreateMap<TrangThaiRungDTO, C_TRANGTHAI_RUNG>())
                .ForMember(des => des.NHOM_RUNG_ID, mo => mo.MapFrom(src => src.NHOM_RUNG_ID))
                .ForMember(des => des.MA_TRANGTHAI_RUNG, mo => mo.MapFrom(src => src.MA_TRANGTHAI_RUNG))
                .ForMember(des => des.TEN_TRANGTHAI_RUNG, mo => mo.MapFrom(src => src.TEN_TRANGTHAI_RUNG))
                .ForMember(des => des.GHI_CHU, mo => mo.MapFrom(src => src.GHI_CHU))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));
        }
    }
}
