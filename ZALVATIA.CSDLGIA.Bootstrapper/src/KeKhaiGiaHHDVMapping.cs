/*
 * Registers static AutoMapper maps from a price-list goods/service row to two DTOs, the slim
 * KeKhaiGiaHHDVDTOSelect and the full KeKhaiGiaHHDVDTO, plus a reverse map from the full DTO back
 * to the row. The full map flattens the decision header D_BANGGIA_QUYETDINH, its area and company
 * records, and the row's goods, goods-type and unit records into flat DTO fields.
 * KeKhaiGiaHHDVConfig has to run before these pairs are mapped; its destination types differ from
 * those in HHDVBinhOnGiaConfig, so both can be registered.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class KeKhaiGiaHHDVMapping
    {
        public static void KeKhaiGiaHHDVConfig()
        {
            // Only id is set explicitly; the remaining members of KeKhaiGiaHHDVDTOSelect are left
            // to AutoMapper's name matching.
            Mapper.CreateMap<D_DULIEU_BANGGIA_HHDV, KeKhaiGiaHHDVDTOSelect>()
                .ForMember(des => des.id, mo =>
                {
                    mo.MapFrom(src => src.DULIEU_BANGGIA_ID);
                });
            Mapper.CreateMap<D_DULIEU_BANGGIA_HHDV, KeKhaiGiaHHDVDTO>()
                .ForMember(des => des.MA_TINH, mo =>
                {
                    // The area codes sit two levels deep, decision then C_DIA_BAN, and MA_TINH,
                    // MA_HUYEN and MA_XA are all read from that same area record.
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH);
                })
                .ForMember(des => des.MA_HUYEN, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN);
                })
                .ForMember(des => des.MA_XA, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA);
                })
                .ForMember(des => des.Id, mo =>
                {
                    mo.MapFrom(src => src.DULIEU_BANGGIA_ID);
                })
                .ForMember(des => des.TEN_DOANH_NGHIEP, mo =>
                {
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
                .ForMember(des => des.LOAI_HANGHOA_ID, mo =>
                {
                    // Unlike the HHDVBinhOnGia map, the goods-type code here comes from the row's
                    // own C_LOAI_HANG_HOA_DK_KK record, not the goods record, and both
                    // LOAI_HANGHOA_ID and MA_LOAI_HANGHOA receive it.
                    mo.MapFrom(src => src.C_LOAI_HANG_HOA_DK_KK.MA_LOAI_HANG_HOA);
                })
                .ForMember(des => des.MA_LOAI_HANGHOA, mo =>
                {
                    mo.MapFrom(src => src.C_LOAI_HANG_HOA_DK_KK.MA_LOAI_HANG_HOA);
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
                .ForMember(des => des.SO_QUYET_DINH, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.SO_QUYET_DINH);
                })
                .ForMember(des => des.AP_DUNG_TU, mo =>
                {
                    // The DTO's application range AP_DUNG_TU and AP_DUNG_DEN is filled from the
                    // decision's HIEU_LUC_TU and HIEU_LUC_DEN, which name matching would not pair.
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
            // With no member rules, saving a DTO copies back only members whose names match the
            // row's; values such as Id or TEN_DOANH_NGHIEP that came from renamed or nested
            // sources are not written back to DULIEU_BANGGIA_ID or the related records.
            Mapper.CreateMap<KeKhaiGiaHHDVDTO, D_DULIEU_BANGGIA_HHDV>();
        }
    }
}
