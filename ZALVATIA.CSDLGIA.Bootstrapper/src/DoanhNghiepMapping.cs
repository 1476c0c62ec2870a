/*
 * Registers AutoMapper maps, through the static Mapper API, between the enterprise entity
 * C_DOANH_NGHIEP and its select-list, detail and user-creation shapes, plus one goods-type map.
 * The maps exist only after DoanhNghiepconfig has run, so it must be called before any Mapper.Map
 * on these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DoanhNghiepMapping
    {
        public static void DoanhNghiepconfig()
        {
            // The select item's text is the tax code MA_SO_THUE, not the enterprise name.
            Mapper.CreateMap<C_DOANH_NGHIEP, DoanhNghiepDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.MA_SO_THUE))
                .ForMember(des => des.TRANG_THAI_HOAT_DONG, mo => mo.MapFrom(src => src.TRANG_THAI_HOAT_DONG));

            Mapper.CreateMap<C_DOANH_NGHIEP, DoanhNghiepDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.LOAI_DOANH_NGHIEP, mo => mo.MapFrom(src => src.C_LOAI_DOANH_NGHIEP.Min(x => (byte?)x.ID)))
                .ForMember(des => des.TEN_LOAI_DOANH_NGHIEP, mo => mo.MapFrom(src => src.C_LOAI_DOANH_NGHIEP.Min(x => x.TEN_LOAI_DOANH_NGHIEP)));
            // The reverse map relies on matching member names alone.
            Mapper.CreateMap<DoanhNghiepDTO, C_DOANH_NGHIEP>();

            // userCreate
            Mapper.CreateMap<UserCreate, C_DOANH_NGHIEP>().IgnoreAll()
            .ForMember(des => des.EMAIL, mo => mo.MapFrom(src => src.Email))
            .ForMember(des => des.DIEN_THOAI, mo => mo.MapFrom(src => src.DienThoai))
            .ForMember(des => des.TRANG_THAI_HOAT_DONG, mo => mo.MapFrom(src => src.TrangThai));

            Mapper.CreateMap<C_LOAI_HANG_HOA_DK_KK, LoaiHangHoaDNDTO>().IgnoreAll()
                .ForMember(des => des.MA_LOAI_HANG_HOA, mo => mo.MapFrom(src => src.MA_LOAI_HANG_HOA))
                .ForMember(des => des.TEN_LOAI_HANG_HOA, mo => mo.MapFrom(src => src.TEN_LOAI_HANG_HOA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.IS_CHECK, mo => mo.MapFrom(src => false));


            Mapper.CreateMap<C_DOANH_NGHIEP, DNTKDTOSelect>().IgnoreAll()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.MA_SO_THUE + " - " + src.TEN_DOANH_NGHIEP))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI_HOAT_DONG))
                .ForMember(des => des.TenDoanhNghiep, mo => mo.MapFrom(src => src.TEN_DOANH_NGHIEP));
        }
    }
}
