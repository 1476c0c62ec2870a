/*
 * Registers AutoMapper maps, through the static Mapper API, between rows of
 * D_DULIEU_BANGGIA_HHDVKHAC and the HHDVQDPLDTO / HHDVQDPLDTOSelect types. HHDVQDPLConfig must run
 * before any Mapper.Map call on these pairs. Members not named in a ForMember are matched by
 * AutoMapper's name conventions.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class HHDVQDPLMapping
    {
        public static void HHDVQDPLConfig()
        {
            // The select DTO's lowercase id is fed from the row key DULIEU_BANGGIA_ID, since the
            // names differ.
            Mapper.CreateMap<D_DULIEU_BANGGIA_HHDVKHAC, HHDVQDPLDTOSelect>()
                    .ForMember(des => des.id,
                               mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID));

            // The area codes, unit name, DON_VI_ID and status are read through navigation
            // properties. TRANG_THAI_QD takes the parent decision's TRANG_THAI, not a status on
            // the row itself.
            Mapper.CreateMap<D_DULIEU_BANGGIA_HHDVKHAC, HHDVQDPLDTO>()
                  .ForMember(des => des.MA_TINH,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                  .ForMember(des => des.MA_HUYEN,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                  .ForMember(des => des.MA_XA,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                  .ForMember(des => des.TEN_DON_VI_TINH,
                              mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                  .ForMember(des => des.Id,
                              mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                  .ForMember(des => des.DON_VI_ID,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                  .ForMember(des => des.TRANG_THAI_QD,
                              mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI));

            // Reverse map for saving a DTO as a row, with LOAI_DICH_VU named explicitly.
            Mapper.CreateMap<HHDVQDPLDTO, D_DULIEU_BANGGIA_HHDVKHAC>()
                  .ForMember(des => des.LOAI_DICH_VU,
                              mo => mo.MapFrom(src => src.LOAI_DICH_VU));
        }
    }
}
