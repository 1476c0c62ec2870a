using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Registers AutoMapper maps for work unit records, so it has to run before any mapping between
    /// these types is requested.
    /// </summary>
    public class DonViCongTacMapping
    {
        /// <summary>
        /// The reverse map lists no members, so it pairs fields by matching names only.
        /// </summary>
        public static void DonViCongTacConfig()
        {
            // map for entity to dto for select list

            Mapper.CreateMap<C_DONVI_CONGTAC, DonViCongTacDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DONVI + ""))
                ;
            // map for entity to dto for get list
            Mapper.CreateMap<C_DONVI_CONGTAC, DonViCongTacDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TINHTHANH, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN))
                .ForMember(des => des.TEN_NGUOITAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));
            // map for dto to entity for save
            Mapper.CreateMap<DonViCongTacDTO, C_DONVI_CONGTAC>();
        }
    }
}
