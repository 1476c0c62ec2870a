/*
 * Registers five AutoMapper maps on the static Mapper between the economic-zone entity,
 * price-table data rows and their DTOs. Each mapping call depends on these registrations, so
 * PhanVungKinhTeConfig must run before any of these type pairs are mapped. PhanVungKinhTeDTO is
 * the target of two source types, so what its fields hold depends on which entity filled it.
 */
using System.Data.Common;
using System.Dynamic;
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;


namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class PhanVungKinhTeMapping
    {
        public static void PhanVungKinhTeConfig()
        {
            // Builds the id/text/status shape for selection lists. The builder returned by
            // Helpers.IgnoreAll gets only these three explicit member maps.
            Helpers.IgnoreAll<C_PHANVUNG_KINHTE, PhanVungKinhTeDTOSelect>(Mapper.CreateMap<C_PHANVUNG_KINHTE, PhanVungKinhTeDTOSelect>())
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_PHAN_VUNG))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.PHANVUNG_KINHTE_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Id takes the zone key here. TEN_NGUOI_TAO joins the creator's user name and full
            // name, so "abc" and "Tran An" become "abc - Tran An".
            Mapper.CreateMap<C_PHANVUNG_KINHTE, PhanVungKinhTeDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.PHANVUNG_KINHTE_ID))
                .ForMember(des => des.MA_PHAN_VUNG, mo => mo.MapFrom(src => src.MA_PHAN_VUNG))
                .ForMember(des => des.TEN_PHAN_VUNG, mo => mo.MapFrom(src => src.TEN_PHAN_VUNG))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));

            // On the way back the key is read from PHANVUNG_KINHTE_ID, not Id. Creator identity
            // comes from NGUOI_TAO, and the display-only TEN_NGUOI_TAO is not written.
            Mapper.CreateMap<PhanVungKinhTeDTO, C_PHANVUNG_KINHTE>()
                .ForMember(des => des.PHANVUNG_KINHTE_ID, mo => mo.MapFrom(src => src.PHANVUNG_KINHTE_ID))
                .ForMember(des => des.MA_PHAN_VUNG, mo => mo.MapFrom(src => src.MA_PHAN_VUNG))
                .ForMember(des => des.TEN_PHAN_VUNG, mo => mo.MapFrom(src => src.TEN_PHAN_VUNG))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO));

            // Reuses the zone DTO for price rows, so Id holds DULIEU_BANGGIA_ID while
            // PHANVUNG_KINHTE_ID keeps the zone key. The zone name is read through the
            // C_PHANVUNG_KINHTE navigation.
            Helpers.IgnoreAll<D_DULIEU_BANGGIA_DAT, PhanVungKinhTeDTO>(Mapper.CreateMap<D_DULIEU_BANGGIA_DAT, PhanVungKinhTeDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.PHANVUNG_KINHTE_ID, mo => mo.MapFrom(src => src.PHANVUNG_KINHTE_ID))
                .ForMember(des => des.GIA_TOI_DA, mo => mo.MapFrom(src => src.GIA_TOI_DA))
                .ForMember(des => des.GIA_TOI_THIEU, mo => mo.MapFrom(src => src.GIA_TOI_THIEU))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.LOAI_DAT_ID, mo => mo.MapFrom(src => src.LOAI_DAT_ID))
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.TEN_PHAN_VUNG, mo => mo.MapFrom(src => src.C_PHANVUNG_KINHTE.TEN_PHAN_VUNG));

            // Id goes back to DULIEU_BANGGIA_ID. TEN_PHAN_VUNG has no member map here, so the zone
            // is linked only through PHANVUNG_KINHTE_ID.
            Helpers.IgnoreAll<PhanVungKinhTeDTO, D_DULIEU_BANGGIA_DAT>(Mapper.CreateMap<PhanVungKinhTeDTO, D_DULIEU_BANGGIA_DAT>())
               .ForMember(des => des.DULIEU_BANGGIA_ID, mo => mo.MapFrom(src => src.Id))
               .ForMember(des => des.PHANVUNG_KINHTE_ID, mo => mo.MapFrom(src => src.PHANVUNG_KINHTE_ID))
               .ForMember(des => des.GIA_TOI_DA, mo => mo.MapFrom(src => src.GIA_TOI_DA))
               .ForMember(des => des.GIA_TOI_THIEU, mo => mo.MapFrom(src => src.GIA_TOI_THIEU))
               .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
               .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
               .ForMember(des => des.LOAI_DAT_ID, mo => mo.MapFrom(src => src.LOAI_DAT_ID))
               .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID));
        }
    }
}
