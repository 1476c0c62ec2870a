/*
 * Registers AutoMapper maps for the HOSO_VANBAN_LIENQUAN entity, which links an original record to
 * a related one. It maps the entity to a select-list DTO and a detail DTO, and maps the detail DTO
 * back to the entity.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class HoSoVanBanLQMapping
    {
        public static void HoSoVanBanLQConfig()
        {
            // The text value is the ID followed by a space, so ID 5 gives "5 ".
            Mapper.CreateMap<HOSO_VANBAN_LIENQUAN, HoSoVanBanLQDTOSelect>()
                    .IgnoreAll()
                    .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                    .ForMember(des => des.text, mo => mo.MapFrom(src => src.ID + " "));
            // The two titles come from two separate navigation properties, HOSO_VANBAN for the
            // original record and HOSO_VANBAN1 for the related one.
            Mapper.CreateMap<HOSO_VANBAN_LIENQUAN, HoSoVanBanLQDTO>()
                   .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                   .ForMember(des => des.HSVB_ID_GOC, mo => mo.MapFrom(src => src.HSVB_ID_GOC))
                   .ForMember(des => des.RefTitleOfHSVB_ID_GOC, mo => mo.MapFrom(src => src.HOSO_VANBAN.TEN_HSVB))
                   .ForMember(des => des.HSVB_ID_LIENQUAN, mo => mo.MapFrom(src => src.HSVB_ID_LIENQUAN))
                   .ForMember(des => des.RefTitleOfHSVB_ID_LIENQUAN, mo => mo.MapFrom(src => src.HOSO_VANBAN1.TEN_HSVB));

            // This reverse map sets only the ID and the two link keys, so the two title fields are
            // not written back to the entity.
            Mapper.CreateMap<HoSoVanBanLQDTO, HOSO_VANBAN_LIENQUAN>()
                  .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                  .ForMember(des => des.HSVB_ID_GOC, mo => mo.MapFrom(src => src.HSVB_ID_GOC))
                  .ForMember(des => des.HSVB_ID_LIENQUAN, mo => mo.MapFrom(src => src.HSVB_ID_LIENQUAN));

        }
    }
}
