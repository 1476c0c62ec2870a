/*
 * Registers AutoMapper mappings for framework rental and purchase price data in the static Mapper
 * configuration, so KhungGiaThueMuaNhaOXHCVConfig must run before any Mapper.Map call that uses
 * these types. It maps decision records to their form DTO, flattens data rows into DTOs, and maps
 * DTOs back to rows.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class KhungGiaThueMuaNhaOXHCVMapping
    {
        public static void KhungGiaThueMuaNhaOXHCVConfig()
        {
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<KhungGiaThueMuaNhaOXHCVDTO>>();
            // Area codes, unit and status are read through the row's linked decision. Id takes the
            // decision's id cast to int, not an id of the row itself.
            Mapper.CreateMap<D_DULIEU_BANGGIA_KGTNOXH, KhungGiaThueMuaNhaOXHCVDTO>()
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => (int)src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.TEN_DON_VI_TINH, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI));
            // The reverse map matches members by name only, so the flattened fields above are not
            // written back through navigation properties.
            Mapper.CreateMap<KhungGiaThueMuaNhaOXHCVDTO, D_DULIEU_BANGGIA_KGTNOXH>();
        }

    }
}
