/*
 * Registers three AutoMapper maps for the entity C_NHAN_HIEU: two read maps to DTOs and one write
 * map back to the entity. They go into the static Mapper configuration, so NhanHieuConfig must run
 * before any Mapper.Map call between these types.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class NhanHieuMapping
    {
        public static void NhanHieuConfig()
        {
            // Builds an id/text pair from the code and name, and takes the vehicle type code
            // through the C_LOAI_XE navigation rather than from the brand row.
            Mapper.CreateMap<C_NHAN_HIEU, NhanHieuDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_NHAN_HIEU))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_NHAN_HIEU))
                .ForMember(des => des.MA_LOAI_XE, mo => mo.MapFrom(src => src.C_LOAI_XE.MA_LOAI_XE));

            // Id and MA_NHAN_HIEU both carry the same code. LOAI_XE gets the type name, not its
            // code. The creator shows as "u1 - Full Name", built from UserName and FullName.
            Mapper.CreateMap<C_NHAN_HIEU, NhanHieuDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.MA_NHAN_HIEU))
                .ForMember(des => des.MA_NHAN_HIEU, mo => mo.MapFrom(src => src.MA_NHAN_HIEU))
                .ForMember(des => des.TEN_NHAN_HIEU, mo => mo.MapFrom(src => src.TEN_NHAN_HIEU))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.LOAI_XE, mo => mo.MapFrom(src => src.C_LOAI_XE.TEN_LOAI_XE))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO));

            // Sets the key columns MA_LOAI_XE and NGUOI_TAO rather than the navigation objects
            // that the read maps go through.
            Mapper.CreateMap<NhanHieuDTO, C_NHAN_HIEU>()
                .ForMember(des => des.MA_LOAI_XE, mo => mo.MapFrom(src => src.MA_LOAI_XE))
                .ForMember(des => des.MA_NHAN_HIEU, mo => mo.MapFrom(src => src.MA_NHAN_HIEU))
                .ForMember(des => des.TEN_NHAN_HIEU, mo => mo.MapFrom(src => src.TEN_NHAN_HIEU))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO));
        }
    }
}
