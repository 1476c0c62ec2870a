using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Holds the AutoMapper maps between the C_GIA_DAT record and its two DTO shapes; the maps go
    /// into the static Mapper, so they apply to every caller in the process.
    /// </summary>
    public class GiaDatMapping
    {
        /// <summary>
        /// Call this once during startup, before anything maps these types, because a map that has
        /// not been created cannot be used. The list map sends GIA_DAT_ID to id and TEN_GIA_DAT to
        /// text. Appending "" gives an empty string when the name is null, so the selection list
        /// never holds a null label.
        /// </summary>
        public static void GiaDatconfig()
        {
            // Khai báo mapping Context sang DTO với các thuộc tính tên giống nhau và những thuộc tính khác biệt
            Mapper.CreateMap<Data.Context.C_GIA_DAT, Data.Dto.GiaDatDTOSelect>()
                .ForMember(des => des.id, mo =>
                    mo.MapFrom(src => src.GIA_DAT_ID))
                .ForMember(des => des.text, mo =>
                    mo.MapFrom(src => src.TEN_GIA_DAT + ""))
                ;

            // Khai báo mapping Context sang DTO với các thuộc tính tên giống nhau và những thuộc tính khác biệt
            Mapper.CreateMap<Data.Context.C_GIA_DAT, Data.Dto.GiaDatDTO>()
                .ForMember(des => des.Id, mo =>
                    mo.MapFrom(src => src.GIA_DAT_ID))
                .ForMember(des => des.NHOM_DAT_ID, mo =>
                    mo.MapFrom(src => src.NHOM_DAT_ID))
                .ForMember(des => des.MA_GIA_DAT, mo =>
                    mo.MapFrom(src => src.MA_GIA_DAT))
                .ForMember(des => des.TEN_GIA_DAT, mo =>
                    mo.MapFrom(src => src.TEN_GIA_DAT))
                .ForMember(des => des.MO_TA, mo =>
                    mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.TRANG_THAI, mo =>
                    mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.TEN_NGUOI_TAO, mo =>
                    mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NGAY_TAO, mo =>
                    mo.MapFrom(src => src.NGAY_TAO))
                ;

            // Khai báo mapping DTO sang Context với các thuộc tính tên giống nhau và những thuộc tính khác biệt
            Mapper.CreateMap<Data.Dto.GiaDatDTO, Data.Context.C_GIA_DAT>()
                .ForMember(des => des.GIA_DAT_ID, mo =>
                    mo.MapFrom(src => src.Id))
                ;
        }
    }
}
