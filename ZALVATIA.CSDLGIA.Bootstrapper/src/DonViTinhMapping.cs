/*
 * Registers three AutoMapper maps for C_DON_VI_TINH in the static Mapper: a short id/text/status
 * shape, a full DTO and the reverse DTO-to-entity map. DonViTinhConfig must run before any
 * Mapper.Map call on these types. The entity-to-DTO map reads the C_LOAI_DICHVU and ASPNETUSER
 * navigation properties to build display text.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public  class DonViTinhMapping
    {
        public static void DonViTinhConfig()
        {
            // Appending "" turns a null TEN_DON_VI_TINH into an empty string, so text is never
            // null.
            Mapper.CreateMap<C_DON_VI_TINH, DonViTinhDTOSelect>()
                .ForMember(des => des.id, mo => { mo.MapFrom(src => src.ID); })
                .ForMember(des => des.text, mo => { mo.MapFrom(src => src.TEN_DON_VI_TINH + ""); })
                .ForMember(des => des.TRANG_THAI, mo => { mo.MapFrom(src => src.TRANGTHAI); });
           
            // TEN_NGUOITAO joins the user's two names with " - ", e.g. UserName "a" and FullName
            // "B" give "a - B".
            Mapper.CreateMap<C_DON_VI_TINH, DonViTinhDTO>()
                .ForMember(des => des.Id, mo => { mo.MapFrom(src => src.ID); })
                .ForMember(des => des.LOAI_DICHVU_ID, mo => { mo.MapFrom(src => src.LOAI_DICHVU_ID); })
                .ForMember(des => des.RefTitleOfLOAI_DICHVU_ID, mo => { mo.MapFrom(src =>src.C_LOAI_DICHVU.TEN_LOAI_DICHVU); })
                .ForMember(des => des.TEN_DON_VI_TINH, mo => { mo.MapFrom(src => src.TEN_DON_VI_TINH); })
                .ForMember(des => des.TRANGTHAI, mo => { mo.MapFrom(src => src.TRANGTHAI); })
                .ForMember(des => des.NGUOITAO_ID, mo => { mo.MapFrom(src => src.NGUOITAO_ID); })
                .ForMember(des => des.TEN_NGUOITAO, mo => { mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName); })
                .ForMember(des => des.NGAYTAO, mo => { mo.MapFrom(src => src.NGAYTAO); });
            // RefTitleOfLOAI_DICHVU_ID and TEN_NGUOITAO are not mapped back explicitly; only keys
            // and scalar fields are written to the entity.
            Mapper.CreateMap<DonViTinhDTO, C_DON_VI_TINH>()
                .ForMember(des => des.ID, mo => { mo.MapFrom(src => src.Id); })
                .ForMember(des => des.LOAI_DICHVU_ID, mo => { mo.MapFrom(src => src.LOAI_DICHVU_ID); })
                .ForMember(des => des.TEN_DON_VI_TINH, mo => { mo.MapFrom(src => src.TEN_DON_VI_TINH); })
                .ForMember(des => des.TRANGTHAI, mo => { mo.MapFrom(src => src.TRANGTHAI); })
                .ForMember(des => des.NGUOITAO_ID, mo => { mo.MapFrom(src => src.NGUOITAO_ID); })
                .ForMember(des => des.NGAYTAO, mo => { mo.MapFrom(src => src.NGAYTAO); });
        }
     
    }
}
