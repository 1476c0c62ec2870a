/*
 * Registers three AutoMapper maps for THAU_C_LOAI_HANGHOA on the static Mapper: entity to a
 * select-list DTO, entity to a full DTO, and the full DTO back to the entity. LoaiHangHoaConfig
 * has to run before any Mapper.Map call on these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiHangHoaMapping
    {
        public static void LoaiHangHoaConfig()
        {
            // The select DTO uses lowercase id and text, and appending "" turns a null
            // TEN_LOAI_HANGHOA into an empty string instead of null.
            Helpers.IgnoreAll<THAU_C_LOAI_HANGHOA, LoaiHangHoaDTOSelect>(Mapper.CreateMap < THAU_C_LOAI_HANGHOA, LoaiHangHoaDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_HANGHOA + ""));
            Mapper.CreateMap<THAU_C_LOAI_HANGHOA, LoaiHangHoaDTO>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_LOAI_HANGHOA, mo => mo.MapFrom(src => src.TEN_LOAI_HANGHOA))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // The reverse map sets ID, name, status, creator ID and creation date from the DTO
            // explicitly.
            Mapper.CreateMap<LoaiHangHoaDTO, THAU_C_LOAI_HANGHOA>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_LOAI_HANGHOA, mo => mo.MapFrom(src => src.TEN_LOAI_HANGHOA))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }
    }
}
