/*
 * Configures AutoMapper maps for the ThueDatMatNuoc data. One map goes from a D_BANGGIA_QUYETDINH
 * decision to BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO>, and the others run both ways between
 * D_DULIEU_BANGGIA_TDMN rows and ThueDatMatNuocDTO. ThueDatMatNuocConfig must run before these
 * types are mapped.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class ThueDatMatNuocMapping
    {
        public static void ThueDatMatNuocConfig()
        {
            // TrangThaiCongKhai needs an explicit source because its name differs from
            // TRANG_THAI_CONG_KHAI; other members match by name.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<ThueDatMatNuocDTO>>()
                   .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI));

            // Each row takes its decision's location, unit, status and public status; Id is the
            // decision key BANGGIA_QUYETDINH_ID.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDMN, ThueDatMatNuocDTO>()
                 .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))

                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
               .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
               .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI));
            // Maps back by name only, leaving the decision-derived fields unmapped.
            Mapper.CreateMap<ThueDatMatNuocDTO, D_DULIEU_BANGGIA_TDMN>();

        }

    }
}
