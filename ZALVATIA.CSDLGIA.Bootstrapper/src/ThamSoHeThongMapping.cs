/*
 * Registers one AutoMapper map that turns CH_BANG_GIA records into select-list items, with the
 * record key as id and TEN_BANG_GIA as text.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class ThamSoHeThongMapping
    {
        public static void ThamSoHeThongConfig()
        {
            // Besides id and text, each item carries TRANG_THAI, renamed to TRANGTHAI, and MA_TINH
            // under its own name.
            Mapper.CreateMap<CH_BANG_GIA, ThamSoHeThongDTOSelect>()
                     .ForMember(des => des.id, mo => mo.MapFrom(src => src.CH_BANG_GIA_ID))
                    .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_BANG_GIA))
                    .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                    .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.MA_TINH));
        }
    }
}
