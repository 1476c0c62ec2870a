/*
 * Registers static AutoMapper maps from C_PHAN_LOAI_GIA and C_LOAI_DICHVU onto three DTO types.
 * Each map is passed through Helpers.IgnoreAll, and then the members to copy are named one by one.
 * CauHinhCongKhaiConfig must run before any Mapper.Map call for these type pairs, because the
 * static Mapper only uses maps created through it.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class CauHinhCongKhaiMapping
    {
        public static void CauHinhCongKhaiConfig()
        {
            // Id and MA_PHAN_LOAI_GIA both receive MA_PHAN_LOAI_GIA, so for this source Id carries
            // the code.
            Helpers.IgnoreAll<C_PHAN_LOAI_GIA, CauHinhCongKhaiDTO>(Mapper.CreateMap<C_PHAN_LOAI_GIA, CauHinhCongKhaiDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                .ForMember(des => des.MA_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                .ForMember(des => des.TEN_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_GIA))
                .ForMember(des => des.TRANG_THAI_PHAN_LOAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Unlike the C_PHAN_LOAI_GIA map, Id comes from ID and TEN_LOAI_DICHVU is written into
            // TEN_PHAN_LOAI_GIA. The status goes to TRANG_THAI_DICH_VU, so this map leaves
            // TRANG_THAI_PHAN_LOAI unset.
            Helpers.IgnoreAll<C_LOAI_DICHVU, CauHinhCongKhaiDTO>(Mapper.CreateMap<C_LOAI_DICHVU, CauHinhCongKhaiDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.MA_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                .ForMember(des => des.TEN_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.TEN_LOAI_DICHVU))
                .ForMember(des => des.TRANG_THAI_DICH_VU, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.TRANG_THAI_CAU_HINH, mo => mo.MapFrom(src => src.TRANG_THAI_CAU_HINH));

            // In this id/text shape, id is the code MA_PHAN_LOAI_GIA and TRANG_THAI is copied
            // unchanged.
            Helpers.IgnoreAll<C_PHAN_LOAI_GIA, CauHinhCongKhaiDTOSelectString>(Mapper.CreateMap<C_PHAN_LOAI_GIA, CauHinhCongKhaiDTOSelectString>())
                        .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                        .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_GIA))
                        .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
            // TRANG_THAI becomes a number: false gives 0 and any other value gives 1, so true
            // gives 1.
            Helpers.IgnoreAll<C_LOAI_DICHVU, CauHinhCongKhaiDTOSelectString>(Mapper.CreateMap<C_LOAI_DICHVU, CauHinhCongKhaiDTOSelectString>())
                        .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                        .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_DICHVU))
                        .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI == false ? 0 : 1))
                        .ForMember(des => des.MA_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA));

            // Uses the same member choices as the first map, targeting CongKhaiDuLieuDTO.
            Helpers.IgnoreAll<C_PHAN_LOAI_GIA, CongKhaiDuLieuDTO>(Mapper.CreateMap<C_PHAN_LOAI_GIA, CongKhaiDuLieuDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                .ForMember(des => des.MA_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                .ForMember(des => des.TEN_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_GIA))
                .ForMember(des => des.TRANG_THAI_PHAN_LOAI, mo => mo.MapFrom(src => src.TRANG_THAI));
        }
    }
}
