/*
 * Registers AutoMapper maps in the static Mapper configuration between the entity C_NHOM_BANG_GIA
 * and two DTO shapes, plus a reverse map.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class NhomBangGiaMapping
    {
        public static void NhomBangGiaConfig()
        {
            // The select map is passed through Helpers.IgnoreAll before its own rules are added.
            // Appending "" to TEN_NHOM turns a null name into empty text.
            Helpers
                .IgnoreAll<C_NHOM_BANG_GIA, NhomBangGiaDTOSelect>(
                    Mapper.CreateMap<C_NHOM_BANG_GIA, NhomBangGiaDTOSelect>())
                    .ForMember(d => d.LOAI_DICH_VU, mo => mo.MapFrom(src => src.LOAI_DICH_VU))
                    .ForMember(d => d.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                    .ForMember(d => d.id, mo => mo.MapFrom(src => src.NHOM_BANG_GIA_ID))
                    .ForMember(d => d.text, mo => mo.MapFrom(src => src.TEN_NHOM + ""));

            // ListViTriId takes the VI_TRI_ID of each linked C_VI_TRI. For example, linked rows 3
            // and 7 give 3, 7.
            Mapper.CreateMap<C_NHOM_BANG_GIA, NhomBangGiaDTO>()
                .ForMember(d => d.Id, mo => mo.MapFrom(src => src.NHOM_BANG_GIA_ID))
                .ForMember(d => d.ListViTriId, mo => mo.MapFrom(src => src.C_VI_TRI.Select(x => x.VI_TRI_ID)))
                .ForMember(d => d.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(d => d.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));

            // This map has no member rules, so it fills only the members that AutoMapper matches
            // by name.
            Mapper.CreateMap<NhomBangGiaDTO, C_NHOM_BANG_GIA>();
        }
    }
}
