/*
 * Registers AutoMapper maps for HOSO_C_LOAI on the static Mapper: one to a select-list DTO, one to
 * LoaiHoSoDTO, and one from LoaiHoSoDTO back to the entity. LoaiHoSoConfig has to run before any
 * Mapper.Map call between these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
	public class LoaiHoSoMapping
	{
		public static void LoaiHoSoConfig()
		{
			Helpers.IgnoreAll<HOSO_C_LOAI, LoaiHoSoDTOSelect>(Mapper.CreateMap<HOSO_C_LOAI, LoaiHoSoDTOSelect>())
				.ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
				.ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI + ""));
			
			Mapper.CreateMap<HOSO_C_LOAI, LoaiHoSoDTO>()
				.ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
				.ForMember(des => des.TEN_LOAI, mo => mo.MapFrom(src => src.TEN_LOAI))
				.ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
				.ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
				.ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
				.ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));

			// On the way back, the creator is carried only as NGUOITAO_ID, and NGUOI_TAO is not
			// mapped.
			Mapper.CreateMap<LoaiHoSoDTO, HOSO_C_LOAI>()
				.ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
				.ForMember(des => des.TEN_LOAI, mo => mo.MapFrom(src => src.TEN_LOAI))
				.ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANGTHAI))
				.ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
				.ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
		}
	}
}
