/*
 * Sets up two-way AutoMapper maps between D_DULIEU_BANGGIA_TSVH rows and TaiSanVoHinhDTO on the
 * static Mapper. TaiSanVoHinhConfig has to run before these types are mapped.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class TaiSanVoHinhMapping
    {
        public static void TaiSanVoHinhConfig()
        {
            // ID is filled from BANGGIA_QUYETDINH_ID, the decision key, not a row key. Asset type
            // and group names and ids come from C_LOAI_TAI_SAN and C_NHOM_TAI_SAN. Location,
            // sector field, unit and status come from D_BANGGIA_QUYETDINH and its C_DIA_BAN. All
            // of these related records must be loaded for the values to be filled, and members not
            // listed map by matching name.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TSVH, TaiSanVoHinhDTO>()
                   .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                   .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                   .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                   .ForMember(des => des.ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                   .ForMember(des => des.MA_LINHVUC_CHUYENNGANH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_LINHVUC_CHUYENNGANH))
                   .ForMember(des => des.TEN_LOAI_TAI_SAN, mo => mo.MapFrom(src => src.C_LOAI_TAI_SAN.TEN_LOAI_TAI_SAN))
                      .ForMember(des => des.TEN_NHOM_TAI_SAN, mo => mo.MapFrom(src => src.C_NHOM_TAI_SAN.TEN_NHOM_TAI_SAN))
                   .ForMember(des => des.LOAI_TAI_SAN_ID, mo => mo.MapFrom(src => src.C_LOAI_TAI_SAN.LOAI_TAI_SAN_ID))
                      .ForMember(des => des.NHOM_TAI_SAN_ID, mo => mo.MapFrom(src => src.C_NHOM_TAI_SAN.NHOM_TAI_SAN_ID))

                    .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
               .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI));
            // The reverse map copies only same-named members; the flattened paths above are not
            // written back.
            Mapper.CreateMap<TaiSanVoHinhDTO, D_DULIEU_BANGGIA_TSVH>();


        }
    }
}
