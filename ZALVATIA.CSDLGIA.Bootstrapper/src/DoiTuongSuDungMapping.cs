/*
 * Registers three AutoMapper maps for C_DOITUONG_SUDUNG: entity to DoiTuongSuDungDTOSelect, entity
 * to DoiTuongSuDungDTO, and DoiTuongSuDungDTO back to the entity. Each new map is passed through
 * Helpers.IgnoreAll, and the explicit ForMember rules are chained onto what it returns, so the
 * members listed here are the ones given mapping rules.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DoiTuongSuDungMapping
    {
        public static void DoiTuongSuDungConfig()
        {
            Helpers.IgnoreAll<C_DOITUONG_SUDUNG, DoiTuongSuDungDTOSelect>(
             Mapper.CreateMap<C_DOITUONG_SUDUNG, DoiTuongSuDungDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.DOITUONG_SUDUNG_ID))
                 .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                    .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DOI_TUONG + ""));

            Helpers.IgnoreAll<C_DOITUONG_SUDUNG, DoiTuongSuDungDTO>(
            Mapper.CreateMap<C_DOITUONG_SUDUNG, DoiTuongSuDungDTO>())
                .ForMember(des => des.DOITUONG_SUDUNG_ID, mo => mo.MapFrom(src => src.DOITUONG_SUDUNG_ID))
                .ForMember(des => des.TEN_DOI_TUONG, mo => mo.MapFrom(src => src.TEN_DOI_TUONG))
                .ForMember(des => des.MA_DOI_TUONG, mo => mo.MapFrom(src => src.MA_DOI_TUONG))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName));

            // The reverse map gives no rule for NGAY_TAO or TEN_NGUOI_TAO, so these calls copy
            // only the ID, name, code, status and description onto the entity.
            Helpers.IgnoreAll<DoiTuongSuDungDTO, C_DOITUONG_SUDUNG>(
            Mapper.CreateMap<DoiTuongSuDungDTO, C_DOITUONG_SUDUNG>())
            .ForMember(des => des.DOITUONG_SUDUNG_ID, mo => mo.MapFrom(src => src.DOITUONG_SUDUNG_ID))
                .ForMember(des => des.TEN_DOI_TUONG, mo => mo.MapFrom(src => src.TEN_DOI_TUONG))
                .ForMember(des => des.MA_DOI_TUONG, mo => mo.MapFrom(src => src.MA_DOI_TUONG))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA));

        }
    }
}
