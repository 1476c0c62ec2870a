/*
 * Registers AutoMapper maps for C_LOAI_DICHVU: one to LoaiDichVuDTOSelect with lowercase id and
 * text plus THEO_CAU_HINH, and a two-way pair with LoaiDichVuDTO over ID, TEN_LOAI_DICHVU and STT.
 * The maps go into AutoMapper's static configuration, so LoaiDichVuConfig must run before any
 * Mapper.Map call on these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiDichVuMapping
    {
        public static void LoaiDichVuConfig()
        {
            Mapper.CreateMap<C_LOAI_DICHVU, LoaiDichVuDTOSelect>()
                .IgnoreAll<C_LOAI_DICHVU, LoaiDichVuDTOSelect>()
               .ForMember(des => des.id, mo => { mo.MapFrom(src => src.ID); })
                .ForMember(des => des.THEO_CAU_HINH, mo => { mo.MapFrom(src => src.THEO_CAU_HINH); })
                 .ForMember(des => des.text, mo => { mo.MapFrom(src => src.TEN_LOAI_DICHVU+ ""); });

            Mapper.CreateMap<C_LOAI_DICHVU, LoaiDichVuDTO>()
                .IgnoreAll<C_LOAI_DICHVU, LoaiDichVuDTO>()
              .ForMember(des => des.ID, mo => { mo.MapFrom(src => src.ID); })
                .ForMember(des => des.TEN_LOAI_DICHVU, mo => { mo.MapFrom(src => src.TEN_LOAI_DICHVU); })
                .ForMember(des => des.STT, mo => { mo.MapFrom(src => src.STT); });

            // The reverse map sets ID, TEN_LOAI_DICHVU and STT on the entity; THEO_CAU_HINH is not
            // among the members set here.
            Mapper.CreateMap<LoaiDichVuDTO, C_LOAI_DICHVU>()
                .IgnoreAll<LoaiDichVuDTO, C_LOAI_DICHVU>()
              .ForMember(des => des.ID, mo => { mo.MapFrom(src => src.ID); })
                .ForMember(des => des.TEN_LOAI_DICHVU, mo => { mo.MapFrom(src => src.TEN_LOAI_DICHVU); })
                .ForMember(des => des.STT, mo => { mo.MapFrom(src => src.STT); });
        }
    }
}
