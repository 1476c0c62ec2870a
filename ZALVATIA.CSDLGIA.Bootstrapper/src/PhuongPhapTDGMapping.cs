/*
 * Registers three AutoMapper maps for the TDG_C_PHUONGPHAP entity in the static Mapper
 * configuration: one to a select DTO, one to a full DTO, and one from that DTO back to the entity.
 * PhuongPhapTDGConfig has to run before any Mapper.Map call on these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class PhuongPhapTDGMapping
    {
        /// <summary>
        /// Each call adds its map to the global static Mapper state, so the three maps apply
        /// everywhere in the process.
        /// </summary>
        public static void PhuongPhapTDGConfig()
        {


            // The map is passed through Helpers.IgnoreAll first. Only ID and TEN_PHUONG_PHAP are
            // renamed, to id and text.
            Helpers.IgnoreAll<TDG_C_PHUONGPHAP, PhuongPhapTDGDTOSelect>(
                Mapper.CreateMap<TDG_C_PHUONGPHAP, PhuongPhapTDGDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_PHUONG_PHAP))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            Mapper.CreateMap<TDG_C_PHUONGPHAP, PhuongPhapTDGDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.MA_PHUONG_PHAP, mo => mo.MapFrom(src => src.MA_PHUONG_PHAP))
                .ForMember(des => des.TEN_PHUONG_PHAP, mo => mo.MapFrom(src => src.TEN_PHUONG_PHAP))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));

            // The entity's MO_TA is set from the DTO, while the computed TEN_NGUOI_TAO has no
            // matching target here.
            Mapper.CreateMap<PhuongPhapTDGDTO, TDG_C_PHUONGPHAP>()
                .ForMember(des => des.MA_PHUONG_PHAP, mo => mo.MapFrom(src => src.MA_PHUONG_PHAP))
                .ForMember(des => des.TEN_PHUONG_PHAP, mo => mo.MapFrom(src => src.TEN_PHUONG_PHAP))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));
        }
    }
}
