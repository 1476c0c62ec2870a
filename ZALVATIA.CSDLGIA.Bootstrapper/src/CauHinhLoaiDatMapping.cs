/*
 * Registers AutoMapper maps on the static Mapper from C_CAUHINH_LOAIDAT to two DTO types and back
 * from CauHinhLoaiDatDTO; CauHinhLoaiDatConfig must run before Mapper.Map uses them.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class CauHinhLoaiDatMapping
    {
        public static void CauHinhLoaiDatConfig()
        {
            // Without member options, members are filled by AutoMapper's name matching alone.
            Mapper.CreateMap<C_CAUHINH_LOAIDAT, CauHinhLoaiDatDTOSelect>();

            Mapper.CreateMap<C_CAUHINH_LOAIDAT, CauHinhLoaiDatDTO>()
                 .ForMember(des => des.CAUHINH_LOAIDAT_ID, mo => mo.MapFrom(src => src.CAUHINH_LOAIDAT_ID))
                 .ForMember(des => des.LOAI_DAT_ID, mo => mo.MapFrom(src => src.LOAI_DAT_ID))
                 .ForMember(des => des.LOAI_KHUNG_GIA, mo => mo.MapFrom(src => src.LOAI_KHUNG_GIA));


            // CreateMap works one way, so the reverse direction needs its own registration.
            Mapper.CreateMap<CauHinhLoaiDatDTO, C_CAUHINH_LOAIDAT>()
                 .ForMember(des => des.CAUHINH_LOAIDAT_ID, mo => mo.MapFrom(src => src.CAUHINH_LOAIDAT_ID))
                 .ForMember(des => des.LOAI_DAT_ID, mo => mo.MapFrom(src => src.LOAI_DAT_ID))
                 .ForMember(des => des.LOAI_KHUNG_GIA, mo => mo.MapFrom(src => src.LOAI_KHUNG_GIA));
        }
    }
}
