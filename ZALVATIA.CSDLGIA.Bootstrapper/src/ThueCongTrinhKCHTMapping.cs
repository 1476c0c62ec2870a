/*
 * Registers AutoMapper maps, through the static Mapper, between a price-data entity, its DTO, and
 * the decision form DTO that wraps that DTO. ThueCongTrinhKCHTConfig has to run before any
 * Mapper.Map call for these types. The entity-to-DTO map flattens fields from the linked decision,
 * its area and the lookup rows. The reverse map copies by name alone.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class ThueCongTrinhKCHTMapping
    {
        public static void ThueCongTrinhKCHTConfig()
        {
            // The DTO's ID takes the parent decision's BANGGIA_QUYETDINH_ID, not a key of this row
            // itself.
            Mapper.CreateMap<D_DULIEU_BANGGIA_CTKCHT,ThueCongTrinhKCHTDTO>()
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.TEN_DON_VI_TINH, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                .ForMember(des => des.TEN_LINH_VUC, mo => mo.MapFrom(src => src.C_LINH_VUC.TEN_LINH_VUC))
                .ForMember(des => des.TEN_LOAI_CONG_TRINH, mo => mo.MapFrom(src => src.C_LOAI_CONG_TRINH.TEN_CONG_TRINH))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI))
                ;
            // There are no member overrides here, so only properties whose names match are copied
            // back onto the entity.
            Mapper.CreateMap<ThueCongTrinhKCHTDTO, D_DULIEU_BANGGIA_CTKCHT>();

            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<ThueCongTrinhKCHTDTO>>()
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI))
                ;
        }
    }
}
