/*
 * Registers AutoMapper maps on the static Mapper: the HOSO_VANBAN_QLNN entity to a select-list DTO
 * and to a full DTO, the full DTO back to the entity, C_FILE rows to file DTOs, and a file DTO
 * onto the full DTO. HoSoVanBanQLNNConfig has to run before any Mapper.Map call for these type
 * pairs. Only the entity-to-DTO map fills TEN_NGUOI_TAO, taken from the related ASPNETUSER.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Text;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class HoSoVanBanQLNNMapping
    {
        public static void HoSoVanBanQLNNConfig()
        {
            // The select item's text joins the number and the name as "(" + SO_HSVB + ")" +
            // TEN_HSVB with no space between them, so SO_HSVB "12" and TEN_HSVB "Abc" give
            // "(12)Abc".
            Mapper.CreateMap<HOSO_VANBAN_QLNN, HoSoVanBanQLNNDTOSelect>()
               .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
               .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
               .ForMember(des => des.text, mo => mo.MapFrom(src => ("("+src.SO_HSVB+")" + "" + src.TEN_HSVB)));
            Mapper.CreateMap<HOSO_VANBAN_QLNN, HoSoVanBanQLNNDTO>()
               .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
               .ForMember(des => des.SO_HSVB, mo => mo.MapFrom(src => src.SO_HSVB))
               .ForMember(des => des.TEN_HSVB, mo => mo.MapFrom(src => src.TEN_HSVB))
               .ForMember(des => des.HIEULUC_TUNGAY, mo => mo.MapFrom(src => src.HIEULUC_TUNGAY))
               .ForMember(des => des.HIEULUC_DENNGAY, mo => mo.MapFrom(src => src.HIEULUC_DENNGAY))
               .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
               .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
               .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
               .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
               .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // The reverse map has no rule for TEN_NGUOI_TAO, so the creator reaches the entity
            // only through NGUOITAO_ID.
            Mapper.CreateMap<HoSoVanBanQLNNDTO, HOSO_VANBAN_QLNN>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.SO_HSVB, mo => mo.MapFrom(src => src.SO_HSVB))
                .ForMember(des => des.TEN_HSVB, mo => mo.MapFrom(src => src.TEN_HSVB))
                .ForMember(des => des.HIEULUC_TUNGAY, mo => mo.MapFrom(src => src.HIEULUC_TUNGAY))
                .ForMember(des => des.HIEULUC_DENNGAY, mo => mo.MapFrom(src => src.HIEULUC_DENNGAY))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

            // IgnoreAll is called before the ForMember rules, and only the members named after it
            // get a mapping. A null TEN_FILE becomes the empty string for FILE_NAME.
            Mapper.CreateMap<C_FILE, FileHSVBQLNNDTO>()
            .IgnoreAll<C_FILE, FileHSVBQLNNDTO>()
                .ForMember(des => des.FILE_ID, mo => mo.MapFrom(src => src.FILE_ID))
                .ForMember(des => des.HSVB_QLNN_ID, mo => mo.MapFrom(src => (int)src.HSVB_QLNN_ID))
                .ForMember(des => des.FILE_NAME, mo => mo.MapFrom(src => src.TEN_FILE == null ? "" : src.TEN_FILE))
                .AfterMap((src, des) =>
                {
                    // DATA_FILE is decoded as ASCII text, and an empty byte array gives "".
                    des.FILE_DATA = src.DATA_FILE.Length==0?"":Encoding.ASCII.GetString(src.DATA_FILE);
                });
            // The only rule after IgnoreAll copies the file DTO's FILE_NAME onto the full DTO.
            Mapper.CreateMap<FileHSVBQLNNDTO, HoSoVanBanQLNNDTO>().IgnoreAll<FileHSVBQLNNDTO, HoSoVanBanQLNNDTO>().ForMember(
                des => des.FILE_NAME,
                mo => mo.MapFrom(src => src.FILE_NAME));


        }
    }
}
