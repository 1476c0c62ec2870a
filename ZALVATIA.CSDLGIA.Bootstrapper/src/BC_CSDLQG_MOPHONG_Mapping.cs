/*
 * Registers AutoMapper maps both ways between BC_CSDLQG_MOPHONG and its DTO, and
 * BC_CSDLQG_MOPHONG_Config must run before either map is used.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public static class BC_CSDLQG_MOPHONG_Mapping
    {
        public static void BC_CSDLQG_MOPHONG_Config()
        {
            // Lists only Id, Ma_Tinh, Nam and Thang after IgnoreAll.
            Mapper.CreateMap<BC_CSDLQG_MOPHONG, BC_CSDLQG_MOPHONGDTO>()
                .IgnoreAll()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.Ma_Tinh, mo => mo.MapFrom(src => src.Ma_Tinh))
                .ForMember(des => des.Nam, mo => mo.MapFrom(src => src.Nam))
                .ForMember(des => des.Thang, mo => mo.MapFrom(src => src.Thang));
            // The reverse map lists no members, so AutoMapper's default matching by member name
            // applies.
            Mapper.CreateMap<BC_CSDLQG_MOPHONGDTO, BC_CSDLQG_MOPHONG>();
        }
    }
}
