/*
 * Registers AutoMapper maps in the library's static global configuration, so that later Mapper.Map
 * calls can turn appraisal price rows into ThamDinhGiaDTO and back, and turn decision rows into
 * KetQuaDauThauDTO. One static method does all the registration. It must run before any of these
 * mappings are used, because the static API only knows maps that have already been created.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class ThamDinhGiaMapping
    {
        /// <summary>
        /// Each CreateMap pair builds a forward map with explicit member rules and a plain reverse
        /// map. The reverse maps carry none of the forward rules.
        /// </summary>
        public static void ThamDinhGiaConfig()
        {
            // For asset rows, ID takes the decision id BANGGIA_QUYETDINH_ID cast to int, not
            // DULIEU_BANGGIA_ID, so rows that share a decision id get equal ID values. Destination
            // members not named here are filled by AutoMapper's name-matching convention.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDG_TAISAN, ThamDinhGiaDTO>()
                .ForMember(des => des.ID, mo => { mo.MapFrom(src => (int)src.BANGGIA_QUYETDINH_ID); })
                .ForMember(des => des.DULIEU_BANGGIA_ID, mo => { mo.MapFrom(src => src.DULIEU_BANGGIA_ID); })                
                .ForMember(des => des.DACDIEM_KTKT, mo => { mo.MapFrom(src => src.DACDIEM_KTKT); })
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => { mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID); })
                .ForMember(des => des.BANGGIA_QUYETDINH_TDG_ID, mo => { mo.MapFrom(src => src.BANGGIA_QUYETDINH_TDG_ID); })
                .ForMember(des => des.NGUOI_TAO, mo => { mo.MapFrom(src => src.NGUOI_TAO); })
                .ForMember(des => des.TEN_TAI_SAN, mo => { mo.MapFrom(src => src.TEN_TAI_SAN); })
                .ForMember(des => des.NGAY_TAO, mo => { mo.MapFrom(src => src.NGAY_TAO); })
                .ForMember(des => des.SO_LUONG, mo => { mo.MapFrom(src => src.SO_LUONG); })
                .ForMember(des => des.SO_LUONG_TD, mo => { mo.MapFrom(src => src.SO_LUONG_TD); })
                .ForMember(des => des.SO_LUONG_TT, mo => { mo.MapFrom(src => src.SO_LUONG_TT); })
                .ForMember(des => des.DON_VI_TINH, mo => { mo.MapFrom(src => src.DON_VI_TINH); })
                .ForMember(des => des.XUAT_XU, mo => { mo.MapFrom(src => src.XUAT_XU); })
                .ForMember(des => des.DON_GIA, mo => { mo.MapFrom(src => src.DON_GIA); })
                .ForMember(des => des.DON_GIA_TT, mo => { mo.MapFrom(src => src.DON_GIA_TT); })
                .ForMember(des => des.THANH_TIEN, mo => { mo.MapFrom(src => src.THANH_TIEN); })
                .ForMember(des => des.THANH_TIEN_TD, mo => { mo.MapFrom(src => src.THANH_TIEN_TD); })
                .ForMember(des => des.THANH_TIEN_TT, mo => { mo.MapFrom(src => src.THANH_TIEN); })
                .ForMember(des => des.DON_GIA_TD, mo => { mo.MapFrom(src => src.DON_GIA_TD); });

            // This reverse map relies only on name matching, so there is no rule sending DTO.ID
            // back to BANGGIA_QUYETDINH_ID. Values come back only for members whose names match on
            // both types.
            Mapper.CreateMap<ThamDinhGiaDTO, D_DULIEU_BANGGIA_TDG_TAISAN>();

            // Property rows fill the same DTO type with the same decision-id cast for ID. Here the
            // row's DON_VI_TINH is also written into DON_VI_TINH_BDS.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDG_NDBDS, ThamDinhGiaDTO>()
                .ForMember(des => des.ID, mo => { mo.MapFrom(src => (int)src.BANGGIA_QUYETDINH_ID); })
                .ForMember(des => des.DULIEU_BANGGIA_ID, mo => { mo.MapFrom(src => src.DULIEU_BANGGIA_ID); })
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => { mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID); })
                .ForMember(des => des.BANGGIA_QUYETDINH_TDG_ID, mo => { mo.MapFrom(src => src.BANGGIA_QUYETDINH_TDG_ID); })
                .ForMember(des => des.DIA_CHI, mo => { mo.MapFrom(src => src.DIA_CHI); })
                .ForMember(des => des.TINH, mo => { mo.MapFrom(src => src.TINH); })
                .ForMember(des => des.QUAN_HUYEN, mo => { mo.MapFrom(src => src.QUAN_HUYEN); })
                .ForMember(des => des.XA_PHUONG, mo => { mo.MapFrom(src => src.XA_PHUONG); })
                .ForMember(des => des.NGUOI_TAO, mo => { mo.MapFrom(src => src.NGUOI_TAO); })
                .ForMember(des => des.NGAY_TAO, mo => { mo.MapFrom(src => src.NGAY_TAO); })
                .ForMember(des => des.SO_LUONG, mo => { mo.MapFrom(src => src.SO_LUONG); })
                .ForMember(des => des.SO_LUONG_TD, mo => { mo.MapFrom(src => src.SO_LUONG_TD); })
                .ForMember(des => des.SO_LUONG_TT, mo => { mo.MapFrom(src => src.SO_LUONG_TT); })
                .ForMember(des => des.DON_GIA, mo => { mo.MapFrom(src => src.DON_GIA); })
                .ForMember(des => des.DON_GIA_TT, mo => { mo.MapFrom(src => src.DON_GIA_TT); })
                .ForMember(des => des.TEN_TAI_SAN, mo => { mo.MapFrom(src => src.TEN_TAI_SAN); })
                .ForMember(des => des.DON_GIA_TD, mo => { mo.MapFrom(src => src.DON_GIA_TD); })
                .ForMember(des => des.DON_VI_TINH_BDS, mo => { mo.MapFrom(src => src.DON_VI_TINH); });            

            // This plain map has no rule sending DON_VI_TINH_BDS back to DON_VI_TINH, so only
            // members with the same name on both types round-trip.
            Mapper.CreateMap<ThamDinhGiaDTO, D_DULIEU_BANGGIA_TDG_NDBDS>();

            // For result rows, Id comes from BANGGIA_QUYETDINH_TTMS_ID. MA_LINHVUC_CHUYENNGANH is
            // read through the related D_BANGGIA_QUYETDINH object, so that object must be
            // available on the source for the value to be filled.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH_TTMS, KetQuaDauThauDTO>()
                .ForMember(des => des.Id, mo => { mo.MapFrom(src => src.BANGGIA_QUYETDINH_TTMS_ID); })
                .ForMember(des => des.MA_LINHVUC_CHUYENNGANH, mo => { mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_LINHVUC_CHUYENNGANH); });
        }
    }
}
