/*
 * Registers three AutoMapper maps on the static Mapper for C_PHUONGTHUC_THUCHIEN: one to a compact
 * id/text DTO, one to the full PhuongThucThucHienDTO, and one from that DTO back to the entity.
 * PhuongThucThucHienConfig has to run before any Mapper.Map call that uses these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class PhuongThucThucHienMapping
    {
        public static void PhuongThucThucHienConfig()
        {
            // The compact map fills lowercase id and text from PHUONG_THUC_ID and TEN_PHUONG_THUC.
            Mapper.CreateMap<C_PHUONGTHUC_THUCHIEN, PhuongThucThucHienDTOSelect>()
                 .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_PHUONG_THUC))
                 .ForMember(des => des.id, mo => mo.MapFrom(src => src.PHUONG_THUC_ID));
            Mapper.CreateMap<C_PHUONGTHUC_THUCHIEN, PhuongThucThucHienDTO>()
                 .ForMember(des => des.Id, mo => mo.MapFrom(src => src.PHUONG_THUC_ID))
                 .ForMember(des => des.MA_PHUONG_THUC, mo => mo.MapFrom(src => src.MA_PHUONG_THUC))
                 .ForMember(des => des.TEN_PHUONG_THUC, mo => mo.MapFrom(src => src.TEN_PHUONG_THUC))
                 .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                 .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                 .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                 .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));
            // The reverse map copies Id into PHUONG_THUC_ID and sets NGUOI_TAO from the DTO's
            // NGUOI_TAO, so the TEN_NGUOI_TAO display text is never written back.
            Mapper.CreateMap<PhuongThucThucHienDTO, C_PHUONGTHUC_THUCHIEN>()
                 .ForMember(des => des.PHUONG_THUC_ID, mo => mo.MapFrom(src => src.Id))
                 .ForMember(des => des.MA_PHUONG_THUC, mo => mo.MapFrom(src => src.MA_PHUONG_THUC))
                 .ForMember(des => des.TEN_PHUONG_THUC, mo => mo.MapFrom(src => src.TEN_PHUONG_THUC))
                 .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                 .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                 .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                 .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO));
        }
    }
}
