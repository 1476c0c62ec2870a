/*
 * Registers three AutoMapper maps on the static Mapper: the entity C_HINHTHUC_DAUTHAU to a compact
 * id/text DTO, to the full HinhThucChonThauDTO, and from that DTO back to the entity.
 * HinhThucChonThauConfig must run before any Mapper.Map call between these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class HinhThucChonThauMapping
    {
        public static void HinhThucChonThauConfig()
        {
            // The new map passes through Helpers.IgnoreAll before id, text and TRANG_THAI are
            // configured; id and text come from the entity's ID and TEN_HINH_THUC.
            Helpers.IgnoreAll<C_HINHTHUC_DAUTHAU, HinhThucChonThauDTOSelect>(Mapper.CreateMap<C_HINHTHUC_DAUTHAU, HinhThucChonThauDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_HINH_THUC))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
            Mapper.CreateMap<C_HINHTHUC_DAUTHAU, HinhThucChonThauDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.MA_HINH_THUC, mo => mo.MapFrom(src => src.MA_HINH_THUC))
                .ForMember(des => des.TEN_HINH_THUC, mo => mo.MapFrom(src => src.TEN_HINH_THUC))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));
            // The DTO's Id feeds the entity's ID, and MO_TA is written back with the other fields.
            Mapper.CreateMap<HinhThucChonThauDTO, C_HINHTHUC_DAUTHAU>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.TEN_HINH_THUC, mo => mo.MapFrom(src => src.TEN_HINH_THUC))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.MA_HINH_THUC, mo => mo.MapFrom(src => src.MA_HINH_THUC))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));
        }
    }
}
