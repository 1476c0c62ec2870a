/*
 * Registers AutoMapper maps between D_DULIEU_BANGGIA_SPDV rows and DichVuCongIchDTO in
 * AutoMapper's static configuration, so DichVuCongIchConfig must run before any Mapper.Map call
 * for these types. The reading map flattens region codes, unit name, item name and method name
 * from navigation properties into the DTO. The writing map relies only on matching member names.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

using AutoMapper;


namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DichVuCongIchMapping
    {
        public static void DichVuCongIchConfig()
        {
            Mapper.CreateMap<D_DULIEU_BANGGIA_SPDV, DichVuCongIchDTO>()
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.ID, mo => mo.MapFrom(src => (int)src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.MA_LINHVUC_CHUYENNGANH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_LINHVUC_CHUYENNGANH))
                .ForMember(des => des.TEN_DON_VI_TINH, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                .ForMember(des => des.TEN_DICH_VU, mo => mo.MapFrom(src => src.C_HANG_HOA_DK_KK.TEN_HANG_HOA))
                .ForMember(des => des.TEN_PHUONG_THUC, mo => mo.MapFrom(src => src.C_PHUONGTHUC_THUCHIEN.TEN_PHUONG_THUC))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI));

            Mapper.CreateMap<DichVuCongIchDTO, D_DULIEU_BANGGIA_SPDV>();
        }
    }
}
