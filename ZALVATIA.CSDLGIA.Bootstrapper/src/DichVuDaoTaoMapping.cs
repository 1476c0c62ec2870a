/*
 * Registers AutoMapper maps from D_DULIEU_BANGGIA_GDDT rows to a select-list DTO and to a full
 * DichVuDaoTaoDTO, plus a map back to the entity. DichVuDaoTaoConfig must run before these types
 * are mapped.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

using AutoMapper;


namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DichVuDaoTaoMapping
    {
        public static void DichVuDaoTaoConfig()
        {
            // The select DTO's lowercase id is filled from the row's own key, and its other
            // members rely on name matching.
            Mapper.CreateMap<D_DULIEU_BANGGIA_GDDT, DichVuDaoTaoDTOSelect>().ForMember(des => des.id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID));

            Mapper.CreateMap<D_DULIEU_BANGGIA_GDDT, DichVuDaoTaoDTO>()
                 .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.TEN_DICH_VU, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
                .ForMember(des => des.TEN_CAP_HOC, mo => mo.MapFrom(src => src.C_CAP_HOC.TEN_CAP_HOC))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI));

            Mapper.CreateMap<DichVuDaoTaoDTO, D_DULIEU_BANGGIA_GDDT>();
        }
    }
}
