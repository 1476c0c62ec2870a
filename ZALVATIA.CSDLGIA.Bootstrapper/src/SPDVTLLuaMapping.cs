/*
 * Registers AutoMapper maps on the static Mapper in both directions between the rice price rows
 * and their DTO, and SPDVTLLuaConfig must run before Mapper.Map is used with these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Web;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class SPDVTLLuaMapping
    {
        public static void SPDVTLLuaConfig()
        {
            // DULIEU_BANGGIA_ID feeds both Id and DULIEU_BANGGIA_ID, and TEN_PHAN_VUNG from the
            // linked C_PHANVUNG_KINHTE feeds both TEN_VUNG_MIEN and VUNG_MIEN_TEXT, so each pair
            // always holds the same value. Status, unit and publication fields come from the
            // parent D_BANGGIA_QUYETDINH.
            Helpers.IgnoreAll<D_DULIEU_BANGGIA_SPDVTL_LUA, SPDVTLLuaDTO>(Mapper.CreateMap<D_DULIEU_BANGGIA_SPDVTL_LUA, SPDVTLLuaDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.DULIEU_BANGGIA_ID, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.DON_VI_TINH_ID, mo => mo.MapFrom(src => src.DON_VI_TINH_ID))
                .ForMember(des => des.BIENPHAP_CONGTRINH, mo => mo.MapFrom(src => src.BIENPHAP_CONGTRINH))
                .ForMember(des => des.VUNG_MIEN, mo => mo.MapFrom(src => src.VUNG_MIEN))
                .ForMember(des => des.TEN_VUNG_MIEN, mo => mo.MapFrom(src => src.C_PHANVUNG_KINHTE.TEN_PHAN_VUNG))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.VUNG_MIEN_TEXT, mo => mo.MapFrom(src => src.C_PHANVUNG_KINHTE.TEN_PHAN_VUNG))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.GIA, mo => mo.MapFrom(src => src.GIA))
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI));

            // This reverse map has no member rules, so only members whose names match on both
            // sides are copied back to the entity.
            Mapper.CreateMap<SPDVTLLuaDTO, D_DULIEU_BANGGIA_SPDVTL_LUA>();
        }
    }
}
