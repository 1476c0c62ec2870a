/*
 * Registers AutoMapper maps between D_DULIEU_BANGGIA_NSSH price rows and NuocSachSinhHoatDTO
 * through the static Mapper API, so NuocSachSinhHoatConfig must run before such maps are used. The
 * forward map flattens a row into a DTO. Most fields come from the parent decision
 * D_BANGGIA_QUYETDINH and its area C_DIA_BAN. Usage-norm, user-group and purpose names come from
 * their lookup entities.
 */
using AutoMapper;
using System.Linq;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class NuocSachSinhHoatMapping
    {
        public static void NuocSachSinhHoatConfig()
        {
            Mapper.CreateMap<D_DULIEU_BANGGIA_NSSH, NuocSachSinhHoatDTO>()
                   .ForMember(des => des.MA_TINH,
                               mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                   .ForMember(des => des.MA_HUYEN,
                               mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                   .ForMember(des => des.MA_XA,
                               mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                   .ForMember(des => des.Id,
                               mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                   .ForMember(des => des.TEN_DINHMUC_SUDUNG,
                               mo => mo.MapFrom(src => src.C_DINHMUC_SUDUNG.TEN_DINHMUC))
                    .ForMember(des => des.TEN_DOITUONG_SUDUNG,
                               mo => mo.MapFrom(src => src.C_DOITUONG_SUDUNG.TEN_DOI_TUONG))
                   .ForMember(des => des.TEN_MUCDICH_SUDUNG,
                               mo => mo.MapFrom(src => src.C_MUCDICH_SUDUNG.TEN_MUCDICH))
                   .ForMember(des => des.TRANG_THAI,
                               mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                   .ForMember(des => des.DON_VI_ID,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                      .ForMember(des => des.DON_VI_CAP_NUOC,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.D_BANGGIA_QUYETDINH_NSSH.Max(n => n.DON_VI_CAP_NUOC)))
                      .ForMember(des => des.KHU_VUC_CAP_NUOC,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.D_BANGGIA_QUYETDINH_NSSH.Max(n => n.KHU_VUC_CAP_NUOC)))
                  .ForMember(des => des.TrangThaiCongKhai,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI))
                  .ForMember(des => des.HIEU_LUC_TU,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_TU))
                  .ForMember(des => des.HIEU_LUC_DEN,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_DEN));

            // No member is configured here, so values reach the entity only where DTO and entity
            // member names match.
            Mapper.CreateMap<NuocSachSinhHoatDTO, D_DULIEU_BANGGIA_NSSH>();
        }
    }
}
