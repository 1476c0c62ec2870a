/*
 * Registers an AutoMapper map from D_BANGGIA_QUYETDINH to BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO>
 * that fills members by name alone; it must run before that mapping.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LePhiTruocBaMapping
    {
        public static void LePhiTruocBaConfig()
        {
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<LePhiTruocBaDTO>>();                                 
        }
    }
}
