/*
 * Registers AutoMapper maps between C_THONGBAO_HETHONG and ThongBaoHeThongDTO in both directions.
 * The forward map fills several DTO fields from the linked D_BANGGIA_QUYETDINH record instead of
 * from the notification's own columns.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class ThongBaoHeThongMapping
    {
        public static void ThongBaoHeTHongConfig()
        {
            // Each flattened field reads through D_BANGGIA_QUYETDINH, and TEN_DICH_VU goes one
            // step further through that record's C_LOAI_DICHVU.
            Mapper.CreateMap<C_THONGBAO_HETHONG, ThongBaoHeThongDTO>()
                    .ForMember(des => des.TEN_DICH_VU, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
                    .ForMember(des => des.HIEU_LUC_TU, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_TU))
                    .ForMember(des => des.HIEU_LUC_DEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_DEN))
                    .ForMember(des => des.SO_QUYET_DINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.SO_QUYET_DINH))
                    .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.NGAY_TAO))
                    .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.NGUOI_TAO));
            // The reverse map declares no member rules, so it relies only on AutoMapper's naming
            // conventions.
            Mapper.CreateMap<ThongBaoHeThongDTO, C_THONGBAO_HETHONG>();
        }
    }
}
