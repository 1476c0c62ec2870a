/*
 * Registers AutoMapper maps, through the static Mapper API, for transaction price rows
 * (D_DULIEU_BANGGIA_GDTTTT), their history entries (C_LICHSU) and attached files (C_FILE). The
 * maps run in both directions between the price entity and GiaGiaoDichDatDTO, and one way only to
 * a compact select DTO, the history DTO and the file DTO. GiaGiaoDichDatConfig must run before any
 * Mapper.Map call for these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Text;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class GiaGiaoDichDatMapping
    {
        public static void GiaGiaoDichDatConfig()
        {
            // Builds the id/text pair from the row key and asset name. Appending "" turns a null
            // TEN_TAI_SAN into an empty string, so text is never null here.
            Mapper.CreateMap<D_DULIEU_BANGGIA_GDTTTT, GiaGiaoDichDatDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_TAI_SAN + ""));
            // Flattens navigation properties into display names. The same C_DIA_BAN name field
            // feeds TEN_TINH, while C_DIA_BAN1 and C_DIA_BAN2 feed TEN_HUYEN and TEN_XA. The
            // creator's UserName comes from ASPNETUSER.
            Mapper.CreateMap<D_DULIEU_BANGGIA_GDTTTT, GiaGiaoDichDatDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.DON_VI_TINH, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                .ForMember(des => des.TEN_TINH, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN))
                .ForMember(des => des.TEN_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN1.TEN_DIA_BAN))
                .ForMember(des => des.TEN_XA, mo => mo.MapFrom(src => src.C_DIA_BAN2.TEN_DIA_BAN))
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.MA_XA))
                .ForMember(des => des.BEN_BAN_CHOTHUE, mo => mo.MapFrom(src => src.BEN_BAN_CHOTHUE))
                .ForMember(des => des.BEN_MUA_THUE, mo => mo.MapFrom(src => src.BEN_MUA_THUE))
                .ForMember(des => des.TEN_TAI_SAN, mo => mo.MapFrom(src => src.TEN_TAI_SAN))
                .ForMember(des => des.LOAI_GIA, mo => mo.MapFrom(src => src.LOAI_GIA))
                .ForMember(des => des.LOAI_BDS, mo => mo.MapFrom(src => src.LOAI_BDS))
                .ForMember(des => des.TEN_LOAI_BDS, mo => mo.MapFrom(src => src.C_LOAI_BAT_DONG_SAN.TEN_LOAI_BAT_DONG_SAN))
                .ForMember(des => des.GIA_GIAO_DICH, mo => mo.MapFrom(src => src.GIA_GIAO_DICH))
                .ForMember(des => des.NGAY_GIAO_DICH, mo => mo.MapFrom(src => src.NGAY_GIAO_DICH))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.DON_VI_TINH_ID, mo => mo.MapFrom(src => src.DON_VI_TINH_ID))
                .ForMember(des => des.TEN_NGUOITAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName));
            // The reverse map lists only scalar fields, so no display names are written back. The
            // DTO's Id is not explicitly mapped to DULIEU_BANGGIA_ID. Members not listed fall to
            // AutoMapper's same-name convention.
            Mapper.CreateMap<GiaGiaoDichDatDTO, D_DULIEU_BANGGIA_GDTTTT>()
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.MA_XA))
                .ForMember(des => des.BEN_BAN_CHOTHUE, mo => mo.MapFrom(src => src.BEN_BAN_CHOTHUE))
                .ForMember(des => des.BEN_MUA_THUE, mo => mo.MapFrom(src => src.BEN_MUA_THUE))
                .ForMember(des => des.TEN_TAI_SAN, mo => mo.MapFrom(src => src.TEN_TAI_SAN))
                .ForMember(des => des.LOAI_GIA, mo => mo.MapFrom(src => src.LOAI_GIA))
                .ForMember(des => des.LOAI_BDS, mo => mo.MapFrom(src => src.LOAI_BDS))
                .ForMember(des => des.GIA_GIAO_DICH, mo => mo.MapFrom(src => src.GIA_GIAO_DICH))
                .ForMember(des => des.NGAY_GIAO_DICH, mo => mo.MapFrom(src => src.NGAY_GIAO_DICH))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.DON_VI_TINH_ID, mo => mo.MapFrom(src => src.DON_VI_TINH_ID));

            // History rows expose HI_ID as Id and take the updater's name from the linked
            // ASPNETUSER.
            Mapper.CreateMap<C_LICHSU, LichSuGiaGiaoDichDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.HI_ID))
                .ForMember(des => des.TEN_NGUOI_CAP_NHAT, mo => mo.MapFrom(src => src.ASPNETUSER.UserName));
            // FILE_NAME falls back to "" when TEN_FILE is null. AfterMap runs after member mapping
            // and decodes the stored bytes as ASCII: bytes {72, 105} give "Hi", and an empty array
            // gives "". Bytes above 127 decode to '?'.
            Helpers.IgnoreAll(Mapper.CreateMap<C_FILE, FileLuuDTO>())
                .ForMember(des => des.BANGGIA_GDTT_ID, mo => mo.MapFrom(src => (int)src.BANGGIA_GDTT_ID))
                .ForMember(des => des.FILE_NAME, mo => mo.MapFrom(src => (src.TEN_FILE ?? "")))
                .AfterMap((src, des) => des.FILE_DATA = (src.DATA_FILE.Length != 0) ? System.Text.Encoding.ASCII.GetString(src.DATA_FILE) : "");
        }
    }
}
