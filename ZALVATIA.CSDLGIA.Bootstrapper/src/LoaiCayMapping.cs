/*
 * Holds a static configuration method whose body registers no AutoMapper maps.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiCayMapping
    {
        public static void LoaiCayConfig()
        {
        }
    }
}
