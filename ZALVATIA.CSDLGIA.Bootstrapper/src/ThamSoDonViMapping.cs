/*
 * ThamSoDonViConfig has an empty body, so calling it registers no AutoMapper maps.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class ThamSoDonViMapping
    {
        public static void ThamSoDonViConfig()
        {
         
        }
    }
}
