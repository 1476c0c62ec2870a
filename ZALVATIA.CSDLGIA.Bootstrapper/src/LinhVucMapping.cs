/*
 * Registers AutoMapper maps for C_LINH_VUC through the static Mapper API: one to a select-list
 * shape, one to a full DTO, and one from that DTO back to the entity.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LinhVucMapping
    {
        public static void LinhVucConfig()
        {
            // id takes MA_LINH_VUC rather than the key, and text takes the name; the key still
            // goes to ID.
            Mapper.CreateMap<C_LINH_VUC, LinhVucDTOSelect>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_LINH_VUC))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LINH_VUC));

            Mapper.CreateMap<C_LINH_VUC, LinhVucDTO>()
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));
            Mapper.CreateMap<LinhVucDTO, C_LINH_VUC>();
        }
    }
}
