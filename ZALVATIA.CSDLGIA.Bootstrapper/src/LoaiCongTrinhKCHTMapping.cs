/*
 * Registers AutoMapper maps for CTKC_C_LOAI_CONGTRINH: a select shape, a full DTO and the reverse
 * map. On the way out, the entity's numeric TRANG_THAI becomes the DTO's nullable flag TRANGTHAI.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiCongTrinhKCHTMapping
    {
        /// <summary>
        /// The select map goes through Helpers.IgnoreAll before id, text and TRANG_THAI are set;
        /// text is MA_LOAI_CONGTRINH with empty strings appended, so a null code gives "".
        /// </summary>
        public static void LoaiCongTrinhKCHTConfig()
        {
            //ignoring trivial null member
            Helpers.IgnoreAll<CTKC_C_LOAI_CONGTRINH, LoaiCongTrinhKCHTDTOSelect>(Mapper.CreateMap<CTKC_C_LOAI_CONGTRINH, LoaiCongTrinhKCHTDTOSelect>()).ForMember(des => des.TRANG_THAI, mo => { mo.MapFrom(src => src.TRANG_THAI); })
             .ForMember(des => des.id, mo => { mo.MapFrom(src => src.ID); })
             .ForMember(des => des.text, mo => { mo.MapFrom(src => src.MA_LOAI_CONGTRINH + "" + ""); });

            // TRANG_THAI null stays null, 1 gives true, and any other value such as 0 or 2 gives
            // false; NGUOI_TAO takes only UserName.
            Mapper.CreateMap<CTKC_C_LOAI_CONGTRINH, LoaiCongTrinhKCHTDTO>()
            .ForMember(des => des.NGUOI_TAO, mo => { mo.MapFrom(src => src.ASPNETUSER.UserName); })
            .ForMember(des => des.ID, mo => { mo.MapFrom(src => src.ID); })
            .ForMember(des => des.TRANGTHAI, mo => { mo.MapFrom(src => src.TRANG_THAI == null ? (bool?)null : src.TRANG_THAI == 1); })
            .ForMember(des => des.TEN_LOAI_CONGTRINH, mo => { mo.MapFrom(src => src.TEN_LOAI_CONGTRINH); });
            // Only ID, TRANG_THAI and TEN_LOAI_CONGTRINH are mapped explicitly; other same-named members
            // follow AutoMapper's default matching.
            Mapper.CreateMap<LoaiCongTrinhKCHTDTO, CTKC_C_LOAI_CONGTRINH>()
            .ForMember(des => des.ID, mo => { mo.MapFrom(src => src.ID); })
            .ForMember(des => des.TRANG_THAI, mo => { mo.MapFrom(src => src.TRANGTHAI); })
            .ForMember(des => des.TEN_LOAI_CONGTRINH, mo => { mo.MapFrom(src => src.TEN_LOAI_CONGTRINH); });
        }
    }
}
