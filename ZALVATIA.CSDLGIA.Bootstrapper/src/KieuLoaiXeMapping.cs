/*
 * Registers AutoMapper maps in the static Mapper configuration for the C_KIEU_LOAI, C_LOAI_XE and
 * C_KIEULOAIXE_PHI entities. There are two one-way maps to select items, which rename key and name
 * columns to id and text, and a two-way map between C_KIEULOAIXE_PHI and KieuLoaiXeDTO.
 * KieuLoaiXeConfig has to run before any Mapper.Map call for these pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class KieuLoaiXeMapping
    {

        public static void KieuLoaiXeConfig()
        {
            // The CreateMap result passes through Helpers.IgnoreAll first, and the ForMember calls
            // are chained on what it returns, so these three member maps are applied after it.
            Helpers.IgnoreAll<C_KIEU_LOAI, KieuLoaiXeDTOSelect>(Mapper.CreateMap<C_KIEU_LOAI, KieuLoaiXeDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.KIEU_LOAI_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_KIEU_LOAI))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Here id comes from MA_LOAI_XE, and the status member is TRANG_THAI, not TRANGTHAI as
            // in the map above.
            Helpers.IgnoreAll<C_LOAI_XE, LoaiXeDTOSelect>(Mapper.CreateMap<C_LOAI_XE, LoaiXeDTOSelect>())
               .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_LOAI_XE))
               .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_XE))
               .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Besides copying columns, this map flattens the related S_NGUOIDUNG record's
            // TEN_NGUOI into RefTitleOfNGUOITAO_ID.
            Mapper.CreateMap<C_KIEULOAIXE_PHI, KieuLoaiXeDTO>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_KIEULOAIXE, mo => mo.MapFrom(src => src.TEN_KIEULOAIXE))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.RefTitleOfNGUOITAO_ID, mo => mo.MapFrom(src => src.S_NGUOIDUNG.TEN_NGUOI))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // The reverse map lists no member for RefTitleOfNGUOITAO_ID, so the user name read
            // from S_NGUOIDUNG is not written back, and the entity takes only NGUOITAO_ID from the
            // DTO.
            Mapper.CreateMap<KieuLoaiXeDTO, C_KIEULOAIXE_PHI>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_KIEULOAIXE, mo => mo.MapFrom(src => src.TEN_KIEULOAIXE))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))                
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }

    }
}
