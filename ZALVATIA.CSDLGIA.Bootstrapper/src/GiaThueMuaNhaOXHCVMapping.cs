/*
 * Registers AutoMapper maps for a price-decision header and its social-housing rent and purchase
 * price rows through the static Mapper API. These maps go into global configuration and must exist
 * before any Mapper.Map call on these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class GiaThueMuaNhaOXHCVMapping
    {
        public static void GiaThueMuaNhaOXHCVConfig()
        {
            // Only the public-status flag is renamed here; all other members rely on AutoMapper's
            // same-name matching.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<ThueMuaNhaOXHCVDTO>>()
                 .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI));

            // Flattens data from the parent decision (area codes, unit, status) onto each row. Id
            // takes the parent decision's id rather than a row key, so rows of one decision share
            // an Id.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TNOXH, ThueMuaNhaOXHCVDTO>()
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.TEN_DON_VI_TINH, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(des => des.GIA_THUE, mo => mo.MapFrom(src => src.GIA_THUE))
                .ForMember(des => des.GIA_THUEMUA, mo => mo.MapFrom(src => src.GIA_THUE_MUA))
                .ForMember(des => des.DIEN_TICH, mo => mo.MapFrom(src => src.DIEN_TICH))
                .ForMember(des => des.LOAI_GIA, mo => mo.MapFrom(src => src.HINH_THUC))
                .ForMember(des => des.TEN_DONVI_HANHCHINH, mo => mo.MapFrom(src => src.TEN_DV_CHO_BAN_THUEMUA))
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI));

            // The reverse map explicitly renames only the name and price fields; any other
            // same-name members match by convention.
            Mapper.CreateMap<ThueMuaNhaOXHCVDTO, D_DULIEU_BANGGIA_TNOXH>()
                .ForMember(des => des.TEN_DV_CHO_BAN_THUEMUA, mo => mo.MapFrom(src => src.TEN_DONVI_HANHCHINH))
                .ForMember(des => des.HINH_THUC, mo => mo.MapFrom(src => src.LOAI_GIA))
                .ForMember(des => des.GIA_THUE_MUA, mo => mo.MapFrom(src => src.GIA_THUEMUA))
                .ForMember(des => des.GIA_THUE, mo => mo.MapFrom(src => src.GIA_THUE));
        }
    }
}
