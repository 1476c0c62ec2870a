/*
 * Registers, in AutoMapper's static global configuration, maps in both directions between a
 * price-list goods/service row and HHDVBinhOnGiaDTO, plus a map from the decision header to a form
 * DTO built on that DTO. The forward map pulls names and decision fields through
 * D_BANGGIA_QUYETDINH, C_HANG_HOA_DK_KK and C_DON_VI_TINH, so those related records must be
 * reachable from the row when it is mapped. HHDVBinhOnGiaConfig has to run before any Mapper.Map
 * call on these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class HHDVBinhOnGiaMapping
    {
        public static void HHDVBinhOnGiaConfig()
        {
            // Id does not share a name with the key DULIEU_BANGGIA_ID, so name matching would
            // leave it unset and an explicit source is needed.
            Mapper.CreateMap<D_DULIEU_BANGGIA_HHDV, HHDVBinhOnGiaDTO>()
                .ForMember(des => des.Id, mo =>
                {
                    mo.MapFrom(src => src.DULIEU_BANGGIA_ID);
                })
                .ForMember(des => des.TEN_DOANH_NGHIEP, mo =>
                {
                    // TEN_DOANH_NGHIEP receives the company's name for display.
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP);
                })
                .ForMember(des => des.TEN_HANG_HOA, mo =>
                {
                    mo.MapFrom(src => src.C_HANG_HOA_DK_KK.TEN_HANG_HOA);
                })
                .ForMember(des => des.TEN_DON_VI_TINH, mo =>
                {
                    mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH);
                })
                .ForMember(des => des.NGUON_THONG_TIN_ID, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.NGUON_THONG_TIN_ID);
                })
                .ForMember(des => des.TRANG_THAI, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI);
                })
                .ForMember(des => des.DON_VI_ID, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID);
                })
                .ForMember(des => des.LOAI_HANGHOA_ID, mo =>
                {
                    // This line and the next read the same MA_LOAI_HANG_HOA of the goods record,
                    // so LOAI_HANGHOA_ID and MA_LOAI_HANGHOA always carry equal values.
                    mo.MapFrom(src => src.C_HANG_HOA_DK_KK.MA_LOAI_HANG_HOA);
                })
                .ForMember(des => des.MA_LOAI_HANGHOA, mo =>
                {
                    mo.MapFrom(src => src.C_HANG_HOA_DK_KK.MA_LOAI_HANG_HOA);
                })
                .ForMember(des => des.SO_QUYET_DINH, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.SO_QUYET_DINH);
                })
                .ForMember(des => des.AP_DUNG_TU, mo =>
                {
                    // AP_DUNG_TU and AP_DUNG_DEN take the decision's validity range HIEU_LUC_TU
                    // and HIEU_LUC_DEN, which name matching would not pair.
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_TU);
                })
                .ForMember(des => des.AP_DUNG_DEN, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_DEN);
                })
                .ForMember(des => des.DOANH_NGHIEP_ID, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DOANH_NGHIEP_ID);
                });
            // The reverse map has no member rules, so the renamed members above, such as Id and
            // AP_DUNG_TU, flow back only if the row has members with matching names.
            Mapper.CreateMap<HHDVBinhOnGiaDTO, D_DULIEU_BANGGIA_HHDV>();
            // HHDVBinhOnGiaController created this map at request time under AutoMapper 4.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<HHDVBinhOnGiaDTO>>();
        }
    }
}
