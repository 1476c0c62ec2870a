/*
 * Holds a static DiaBanConfig with an empty body, so calling it registers no maps.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DiaBanMapping
    {

        public static void DiaBanConfig()
        {
        }
    }
}
