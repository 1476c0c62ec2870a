/*
 * Registers AutoMapper maps in the static Mapper configuration for C_LOAI_DUONG: a one-way map to
 * the select item LoaiDuongDTOSelect and a map in each direction with LoaiDuongDTO.
 * LoaiDuongConfig has to run before Mapper.Map is used for these pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiDuongMapping
    {
        public static void LoaiDuongConfig()
        {
            // As in the other select maps, the ForMember calls are chained on the expression that
            // Helpers.IgnoreAll returns, so text, id and TRANG_THAI are set after it.
            Helpers.IgnoreAll<C_LOAI_DUONG, LoaiDuongDTOSelect>(Mapper.CreateMap<C_LOAI_DUONG, LoaiDuongDTOSelect>())
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_DUONG))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_DUONG_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));


            // TEN_NGUOI_TAO joins the related ASPNETUSER's UserName and FullName with " - "
            // between them. For example, "u1" and "Admin" give "u1 - Admin".
            Mapper.CreateMap<C_LOAI_DUONG, LoaiDuongDTO>()
                
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.LOAI_DUONG_ID))
                .ForMember(des => des.MA_LOAI_DUONG, mo => mo.MapFrom(src => src.MA_LOAI_DUONG))
                .ForMember(des => des.TEN_LOAI_DUONG, mo => mo.MapFrom(src => src.TEN_LOAI_DUONG))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));


            // No member is given for LOAI_DUONG_ID, so the DTO's Id is not copied to the key by
            // these lines, and NGUOI_TAO is copied straight across, not rebuilt from
            // TEN_NGUOI_TAO.
            Mapper.CreateMap<LoaiDuongDTO, C_LOAI_DUONG>()
             .ForMember(des => des.MA_LOAI_DUONG, mo => mo.MapFrom(src => src.MA_LOAI_DUONG))
                .ForMember(des => des.TEN_LOAI_DUONG, mo => mo.MapFrom(src => src.TEN_LOAI_DUONG))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO));
        }
    }
}
