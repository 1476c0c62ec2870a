/*
 * Registers three AutoMapper maps for C_LINHVUC_CTKC in the static Mapper configuration: entity to
 * a select-list DTO, entity to a full DTO, and that DTO back to the entity.
 * LinhVucCongTrinhCKHTConfig has to run before any Mapper.Map call between these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LinhVucCongTrinhCKHTMapping
    {
        public static void LinhVucCongTrinhCKHTConfig()
        {
            // The select text joins MA and TEN_LINHVUC with a hyphen, so MA "A1" with name "X"
            // gives "A1-X".
            Helpers.IgnoreAll(Mapper.CreateMap<C_LINHVUC_CTKC, LinhVucCongTrinhCKHTDTOSelect>())
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.MA + "-" + src.TEN_LINHVUC))
            ;
            #region Mapper for DTO
            Mapper.CreateMap<C_LINHVUC_CTKC, LinhVucCongTrinhCKHTDTO>()
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI == null ? (bool?)null : src.TRANG_THAI == 1))
                .ForMember(des => des.TEN_LINHVUC,
                    mo => mo.MapFrom(src => src.TEN_LINHVUC))
                ;
            // The reverse map copies the key, status and name back; the creator name read from
            // ASPNETUSER has no mapping here.
            Mapper.CreateMap<LinhVucCongTrinhCKHTDTO, C_LINHVUC_CTKC>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.TEN_LINHVUC,
                    mo => mo.MapFrom(src => src.TEN_LINHVUC))
                ;
            #endregion
        }
    }
}
