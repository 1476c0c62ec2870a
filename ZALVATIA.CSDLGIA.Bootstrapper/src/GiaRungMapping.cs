/*
 * Registers three AutoMapper maps between D_DULIEU_BANGGIA_HHDVKHAC and the GiaRung DTOs, in both
 * directions, using name matching only and no custom member rules.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class GiaRungMapping
    {
        public static void GiaRungConfig()
        {
            Mapper.CreateMap<D_DULIEU_BANGGIA_HHDVKHAC, GiaRungDTOSelect>();

            Mapper.CreateMap<D_DULIEU_BANGGIA_HHDVKHAC, GiaRungDTO>();

            Mapper.CreateMap<GiaRungDTO, D_DULIEU_BANGGIA_HHDVKHAC>();
        }
    }
}
