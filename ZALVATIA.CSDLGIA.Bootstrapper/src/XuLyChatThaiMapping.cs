/*
 * Registers three AutoMapper maps in the static configuration: D_DULIEU_BANGGIA_XLVCR to
 * XulyChatThaiDTO with explicit member rules, the reverse of that map, and D_BANGGIA_QUYETDINH to
 * BangGiaQuyetDinhFormDTO<XulyChatThaiDTO>. XuLyChatThaiConfig has to run before any of these
 * pairs is mapped.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class XuLyChatThaiMapping
    {
        public static void XuLyChatThaiConfig()
        {
            // Id comes from DULIEU_BANGGIA_ID. TRANG_THAI, MA_DON_VI (from DON_VI_ID) and
            // TrangThaiCongKhai are read through the related D_BANGGIA_QUYETDINH object rather
            // than from the row itself, so that object must be available on the source.
            Helpers.IgnoreAll<D_DULIEU_BANGGIA_XLVCR, XulyChatThaiDTO>(Mapper.CreateMap<D_DULIEU_BANGGIA_XLVCR, XulyChatThaiDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.DON_VI_TINH_ID, mo => mo.MapFrom(src => src.DON_VI_TINH_ID))
                .ForMember(des => des.GIA_DB_HUYEN, mo => mo.MapFrom(src => src.GIA_DB_HUYEN))
                .ForMember(des => des.GIA_DB_TINH, mo => mo.MapFrom(src => src.GIA_DB_TINH))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.NOI_DUNG_THU, mo => mo.MapFrom(src => src.NOI_DUNG_THU))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(des => des.MA_DON_VI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.LOAI_DV_RAC_ID, mo => mo.MapFrom(src => src.LOAI_DV_RAC_ID))
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI));
            // This reverse map and the form-DTO map below carry no member rules and depend on
            // AutoMapper's name matching.
            Mapper.CreateMap<XulyChatThaiDTO, D_DULIEU_BANGGIA_XLVCR>();
            // XuLyChatThaiController created this map at request time under AutoMapper 4.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<XulyChatThaiDTO>>();
        }
    }
}
