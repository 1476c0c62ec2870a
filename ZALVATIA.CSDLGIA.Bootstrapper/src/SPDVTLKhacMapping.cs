/*
 * Registers AutoMapper maps on the static Mapper in both directions between the other-category
 * price rows and their DTO, plus maps from the price decision entity to two form DTOs.
 * SPDVTLKHACConfig must run before any Mapper.Map call on these types, because mapping a pair with
 * no registered map throws.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Web;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class SPDVTLKhacMapping
    {
        public static void SPDVTLKHACConfig()
        {
            // Id is filled from DULIEU_BANGGIA_ID, while TRANG_THAI, DON_VI_ID and
            // TrangThaiCongKhai are read through the related D_BANGGIA_QUYETDINH, so each DTO
            // carries its parent decision's status, unit and publication state.
            Helpers.IgnoreAll<D_DULIEU_BANGGIA_SPDVTL_KHAC, SPDVTLKhacDTO>(Mapper.CreateMap<D_DULIEU_BANGGIA_SPDVTL_KHAC, SPDVTLKhacDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.DON_VI_TINH_ID, mo => mo.MapFrom(src => src.DON_VI_TINH_ID))
                .ForMember(des => des.PP_CAP_NUOC, mo => mo.MapFrom(src => src.PP_CAP_NUOC))
                .ForMember(des => des.DT_DUNG_NUOC, mo => mo.MapFrom(src => src.DT_DUNG_NUOC))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.GIA, mo => mo.MapFrom(src => src.GIA))
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI));
            // With no member rules, copying back to the entity relies only on AutoMapper's
            // same-name matching.
            Mapper.CreateMap<SPDVTLKhacDTO, D_DULIEU_BANGGIA_SPDVTL_KHAC>();
            // SPDVTLController created these maps at request time under AutoMapper 4.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO>>();
            // Each closed generic form DTO is a distinct destination type and needs its own map.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<SPDVTLLuaDTO, SPDVTLKhacDTO>>();
        }
    }
}
