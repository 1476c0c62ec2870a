/*
 * Registers AutoMapper maps between D_DULIEU_BANGGIA_HHDVKHAC and the HHDVCTQLG DTOs. The same
 * entity is also mapped to the GiaRung DTOs, and both sets coexist because AutoMapper keys each
 * map by its source and destination type pair.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

using AutoMapper;


namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class HHDVCTQLGMapping
    {
        public static void HHDVCTQLGConfig()
        {
            Mapper.CreateMap<D_DULIEU_BANGGIA_HHDVKHAC, HHDVCTQLGDTOSelect>().ForMember(des => des.id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID));

            // Region codes, unit name and decision status are flattened from navigation
            // properties, and Id is the row's own key.
            Mapper.CreateMap<D_DULIEU_BANGGIA_HHDVKHAC, HHDVCTQLGDTO>()
                 .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.TEN_DON_VI_TINH, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI));

            // The reverse map applies none of the rules above, only name matching.
            Mapper.CreateMap<HHDVCTQLGDTO, D_DULIEU_BANGGIA_HHDVKHAC>();
        }
    }
}
