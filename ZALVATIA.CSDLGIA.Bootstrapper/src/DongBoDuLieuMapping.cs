/*
 * Static AutoMapper configuration hook whose method registers no maps.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public static class DongBoDuLieuMapping
    {
        public static void DongBoDuLieu()
        {
        }
    }
}
