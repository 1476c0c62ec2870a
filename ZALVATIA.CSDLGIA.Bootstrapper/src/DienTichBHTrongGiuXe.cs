/*
 * Registers AutoMapper mappings on the library's static Mapper between price-decision and
 * price-data entities and the DTOs that carry them. A decision entity maps to a form DTO. Two
 * different data entities, D_DULIEU_BANGGIA_DTBH and D_DULIEU_BANGGIA_TGX, both map into the same
 * DienTichBHTrongGiuXeDTO and take their status, unit and public-status fields from the parent
 * decision. Each data map has a plain reverse map back to its entity.
 * GiaDienTichBHTrongGiuXeConfig must run before any Mapper.Map call that uses these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Holds no state; its static method writes into AutoMapper's shared static configuration.
    /// </summary>
    public class DienTichBHTrongGiuXe
    {
        /// <summary>
        /// Flattens navigation paths such as D_BANGGIA_QUYETDINH2.SO_QUYET_DINH into flat DTO
        /// fields through MapFrom expressions.
        /// </summary>
        public static void GiaDienTichBHTrongGiuXeConfig()
        {
            //Config form model
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<DienTichBHTrongGiuXeDTO>>()
                .ForMember(
                    des => des.TEN_QUYETDINH_TTBS,
                    mo => mo.MapFrom(
                        src => src.D_BANGGIA_QUYETDINH2.SO_QUYET_DINH))
                .ForMember(
                    des => des.TrangThaiCongKhai,
                    mo => mo.MapFrom(
                        src => src.TRANG_THAI_CONG_KHAI));

            //Dien Tich Ban Hang
            Mapper.CreateMap<D_DULIEU_BANGGIA_DTBH, DienTichBHTrongGiuXeDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.DON_GIA_THEO_LOAI_CHO, mo => mo.MapFrom(src => src.DON_GIA_THEO_LOAI_CHO))
                .ForMember(des => des.HANG_CHO_ID, mo => mo.MapFrom(src => src.HANG_CHO_ID))
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI));

            // Declares no members, so it matches properties by name convention only; the custom
            // source paths configured above are not reversed.
            Mapper.CreateMap<DienTichBHTrongGiuXeDTO, D_DULIEU_BANGGIA_DTBH>();
            //END

            //Gia Dich Vu Trong Giu Xe
            Mapper.CreateMap<D_DULIEU_BANGGIA_TGX, DienTichBHTrongGiuXeDTO>()
               .IgnoreAll()
               .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
               .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
               .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
               .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
               .ForMember(des => des.DON_VI_TINH_ID, mo => mo.MapFrom(src => src.DON_VI_TINH_ID))
               .ForMember(des => des.GIA, mo => mo.MapFrom(src => src.GIA))
               .ForMember(des => des.KHU_VUC_TGX, mo => mo.MapFrom(src => src.KHU_VUC_TGX))
               .ForMember(des => des.MA_LOAI_XE, mo => mo.MapFrom(src => src.MA_LOAI_XE))
               .ForMember(des => des.TEN_LOAI_XE, mo => mo.MapFrom(src => src.C_LOAI_XE.TEN_LOAI_XE))
               .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI));

            // Convention-only reverse map as well, so TEN_LOAI_XE, which is read from C_LOAI_XE
            // above, has no explicit reverse mapping here.
            Mapper.CreateMap<DienTichBHTrongGiuXeDTO, D_DULIEU_BANGGIA_TGX>();
            //End
        }
    }
}
