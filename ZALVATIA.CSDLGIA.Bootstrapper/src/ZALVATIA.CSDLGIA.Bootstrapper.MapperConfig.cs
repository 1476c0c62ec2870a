/*
 * Registers AutoMapper maps between the HOSO_VANBAN entity, its DTOs and the C_FILE entity, all on
 * the static global Mapper. HoSoVanBanConfig must run once before any Mapper.Map call between
 * these types, since it only records the maps and does no conversion itself. Entity-to-DTO maps
 * also read related entities such as C_DIA_BAN, C_LOAI_DICHVU, HOSO_VANBAN2 and ASPNETUSER to fill
 * display names, while the DTO-to-entity map copies only the entity's own columns.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Text;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class HoSoVanBanMapping
    {
        /// <summary>
        /// Each CreateMap call here adds to the static configuration, so the method is meant to run
        /// at startup, before any mapping happens. It also maps C_FILE to FileHSVBDTO: HSVB_ID is
        /// cast to int, a null TEN_FILE becomes an empty FILE_NAME, and after mapping, DATA_FILE
        /// bytes are decoded as ASCII text, with a zero-length array giving an empty string.
        /// </summary>
        public static void HoSoVanBanConfig()
        {
            // The text label is SO_HSVB followed by up to three levels of the C_DIA_BAN chain,
            // outermost first, joined by " \ ". A level is included only when it and every level
            // below it exist. For example, SO_HSVB "12" with area X, parent Y and grandparent Z
            // gives "12Z \ Y \ X". An area with no parent gives "12X", and a null C_DIA_BAN gives
            // just "12".
            AutoMapper.Mapper.CreateMap<HOSO_VANBAN, HoSoVanBanDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.LOAI_QUYET_DINH, mo => mo.MapFrom(src => src.LOAI_QUYET_DINH))
                .ForMember(des => des.HSVB_TTBS, mo => mo.MapFrom(src => src.HSVB_TTBS))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.SO_HSVB + "" + ((src.C_DIA_BAN != null && src.C_DIA_BAN.C_DIA_BAN2 != null && src.C_DIA_BAN.C_DIA_BAN2.C_DIA_BAN2 != null) ? src.C_DIA_BAN.C_DIA_BAN2.C_DIA_BAN2.TEN_DIA_BAN + " \\ " : "")
                + ((src.C_DIA_BAN != null && src.C_DIA_BAN.C_DIA_BAN2 != null) ? src.C_DIA_BAN.C_DIA_BAN2.TEN_DIA_BAN + " \\ " : "") + ((src.C_DIA_BAN != null ) ? src.C_DIA_BAN.TEN_DIA_BAN : "")))
                ;


            // The name fields RefTitleOfLOAI_DICHVU_ID, TEN_DIA_BAN, TEN_HSVB_THAYTHE and
            // TEN_NGUOI_TAO come from navigation properties. For them to get values,
            // C_LOAI_DICHVU, C_DIA_BAN, HOSO_VANBAN2 and ASPNETUSER must be loaded on the source.
            AutoMapper.Mapper.CreateMap<HOSO_VANBAN, HoSoVanBanDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
                .ForMember(des => des.RefTitleOfLOAI_DICHVU_ID, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
                .ForMember(des => des.MA_DIA_BAN, mo => mo.MapFrom(src => src.MA_DIA_BAN))
                .ForMember(des => des.TEN_DIA_BAN, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN))
                .ForMember(des => des.SO_HSVB, mo => mo.MapFrom(src => src.SO_HSVB))
                .ForMember(des => des.TEN_HSVB, mo => mo.MapFrom(src => src.TEN_HSVB))
                .ForMember(des => des.NGAY_NHAN, mo => mo.MapFrom(src => src.NGAY_NHAN))
                .ForMember(des => des.LOAI_QUYET_DINH, mo => mo.MapFrom(src => src.LOAI_QUYET_DINH))
                .ForMember(des => des.MA_CVQD, mo => mo.MapFrom(src => src.MA_CVQD))
                .ForMember(des => des.COQUAN_BANHANH, mo => mo.MapFrom(src => src.COQUAN_BANHANH))
                .ForMember(des => des.NGAY_BANHANH, mo => mo.MapFrom(src => src.NGAY_BANHANH))
                .ForMember(des => des.NOIDUNG, mo => mo.MapFrom(src => src.NOIDUNG))
                .ForMember(des => des.HIEULUC_TUNGAY, mo => mo.MapFrom(src => src.HIEULUC_TUNGAY))
                .ForMember(des => des.HIEULUC_DENNGAY, mo => mo.MapFrom(src => src.HIEULUC_DENNGAY))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.TEN_HSVB_THAYTHE, mo => mo.MapFrom(src => src.HOSO_VANBAN2.TEN_HSVB))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO))  
                ;


            // When a DTO is written back to the entity, the display-only names taken from related
            // entities have no source here. Only foreign-key and scalar columns are set
            // explicitly.
            AutoMapper.Mapper.CreateMap<HoSoVanBanDTO, HOSO_VANBAN>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
                .ForMember(des => des.MA_DIA_BAN, mo => mo.MapFrom(src => src.MA_DIA_BAN))
                .ForMember(des => des.SO_HSVB, mo => mo.MapFrom(src => src.SO_HSVB))
                .ForMember(des => des.TEN_HSVB, mo => mo.MapFrom(src => src.TEN_HSVB))
                .ForMember(des => des.NGAY_NHAN, mo => mo.MapFrom(src => src.NGAY_NHAN))
                 .ForMember(des => des.MA_CVQD, mo => mo.MapFrom(src => src.MA_CVQD))
                .ForMember(des => des.COQUAN_BANHANH, mo => mo.MapFrom(src => src.COQUAN_BANHANH))
                .ForMember(des => des.NGAY_BANHANH, mo => mo.MapFrom(src => src.NGAY_BANHANH))
                .ForMember(des => des.NOIDUNG, mo => mo.MapFrom(src => src.NOIDUNG))
                .ForMember(des => des.HIEULUC_TUNGAY, mo => mo.MapFrom(src => src.HIEULUC_TUNGAY))
                .ForMember(des => des.HIEULUC_DENNGAY, mo => mo.MapFrom(src => src.HIEULUC_DENNGAY))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO))
                ;



            //Mapping Entity File 
            AutoMapper.Mapper.CreateMap<C_FILE, FileHSVBDTO>()
                .IgnoreAll<C_FILE, FileHSVBDTO>()
                .ForMember(des => des.HSVB_ID, mo => mo.MapFrom(src => (int)src.HSVB_ID))
                .ForMember(des => des.FILE_NAME, mo => mo.MapFrom(src => src.TEN_FILE == null ? "" : src.TEN_FILE))
                .AfterMap((src, des) => { des.FILE_DATA = (src.DATA_FILE.Length == 0 ? "" : Encoding.ASCII.GetString(src.DATA_FILE));})
                ;
            // Only FILE_NAME is configured for this map. A HoSoVanBanDTO mapped from a file DTO
            // therefore gets just the file name, with the other members left to the IgnoreAll
            // call.
            AutoMapper.Mapper.CreateMap<FileHSVBDTO, HoSoVanBanDTO>()
                .IgnoreAll<FileHSVBDTO, HoSoVanBanDTO>()
                .ForMember(des => des.FILE_NAME, mo => mo.MapFrom(src => src.FILE_NAME));
        }
    }
}
