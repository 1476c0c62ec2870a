/*
 * Registers two-way AutoMapper maps between D_DULIEU_BANGGIA_KGTDMN rows and
 * KhungThueDatMatNuocDTO on the static Mapper, so KhungThueDatMatNuocConfig must run before either
 * type is mapped.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class KhungThueDatMatNuocMapping
    {
        public static void KhungThueDatMatNuocConfig()
        {
            // Location codes, unit, validity dates and decision status come from the linked
            // D_BANGGIA_QUYETDINH and its C_DIA_BAN, so those must be loaded; Id takes the row's
            // DULIEU_BANGGIA_ID.
            Mapper.CreateMap<D_DULIEU_BANGGIA_KGTDMN, KhungThueDatMatNuocDTO>()
                 .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))

                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))

               .ForMember(des => des.HIEU_LUC_TU, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_TU))
               .ForMember(des => des.HIEU_LUC_DEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_DEN))
               .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI));
            // Only same-named members map back; the custom source paths above are not reversed.
            Mapper.CreateMap<KhungThueDatMatNuocDTO, D_DULIEU_BANGGIA_KGTDMN>();

        }
    }
}
