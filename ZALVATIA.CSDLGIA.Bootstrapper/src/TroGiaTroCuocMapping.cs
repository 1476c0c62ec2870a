/*
 * Registers a name-matched AutoMapper map from D_BANGGIA_QUYETDINH to
 * BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO>; it must run before that mapping.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class TroGiaTroCuocMapping
    {
        public static void TroGiaTroCuocConfig()
        {
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<TroGiaTroCuocDTO>>();

        }
    }
}
