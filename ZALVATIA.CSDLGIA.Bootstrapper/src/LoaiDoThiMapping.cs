/*
 * Registers AutoMapper maps through the static Mapper API: the C_LOAI_DOTHI entity maps to a
 * select-list DTO and to LoaiDoThiDTO, and LoaiDoThiDTO maps back to the entity. Price rows of
 * D_DULIEU_BANGGIA_DAT also map both ways through the same LoaiDoThiDTO. LoaiDoThiConfig has to
 * run before any Mapper.Map call for these type pairs, because the static API only knows maps that
 * were created first.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiDoThiMapping
    {
        /// <summary>
        /// Each call to CreateMap defines one source-to-destination pair. Each pair is then
        /// configured member by member, so any member not named here keeps AutoMapper's own
        /// handling, as changed by Helpers.IgnoreAll where it wraps the map.
        /// </summary>
        public static void LoaiDoThiConfig()
        {
            // Shapes an entity into id and text members, with text read from TEN_LOAI_DOTHI. CAP
            // and LOAI are copied as well so the receiver can use them alongside id and text.
            Helpers.IgnoreAll<C_LOAI_DOTHI, LoaiDoThiDTOSelect>(Mapper.CreateMap<C_LOAI_DOTHI, LoaiDoThiDTOSelect>())
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_DOTHI))
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_DOTHI_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.CAP))
                .ForMember(des => des.LOAI, mo => mo.MapFrom(src => src.LOAI));
            // TEN_NGUOI_TAO joins the linked user's UserName and FullName with " - ", so "abc" and
            // "Nguyen Van A" give "abc - Nguyen Van A". This reads the ASPNETUSER navigation.
            Mapper.CreateMap<C_LOAI_DOTHI, LoaiDoThiDTO>()
                .ForMember(des => des.MA_LOAI_DOTHI, mo => mo.MapFrom(src => src.MA_LOAI_DOTHI))
                .ForMember(des => des.TEN_LOAI_DOTHI, mo => mo.MapFrom(src => src.TEN_LOAI_DOTHI))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.LOAI_DOTHI_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA));
            // On the way back, the entity key comes from the DTO's LOAI_DOTHI_ID member, while the
            // forward map fills Id with the same key.
            Mapper.CreateMap<LoaiDoThiDTO, C_LOAI_DOTHI>()
                .ForMember(des => des.MA_LOAI_DOTHI, mo => mo.MapFrom(src => src.MA_LOAI_DOTHI))
                .ForMember(des => des.LOAI_DOTHI_ID, mo => mo.MapFrom(src => src.LOAI_DOTHI_ID))
                .ForMember(des => des.TEN_LOAI_DOTHI, mo => mo.MapFrom(src => src.TEN_LOAI_DOTHI))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.MO_TA, mo => mo.MapFrom(src => src.MO_TA))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.LOAI, mo => mo.MapFrom(src => src.LOAI))
                .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.CAP));
            // Here Id takes DULIEU_BANGGIA_ID, so the meaning of Id in LoaiDoThiDTO depends on
            // which source type filled it. LOAI and TEN_LOAI_DOTHI are read through the
            // C_LOAI_DOTHI navigation.
            Helpers.IgnoreAll<D_DULIEU_BANGGIA_DAT, LoaiDoThiDTO>(Mapper.CreateMap<D_DULIEU_BANGGIA_DAT, LoaiDoThiDTO>())
                .ForMember(des => des.GIA_TOI_DA, mo => mo.MapFrom(src => src.GIA_TOI_DA))
                .ForMember(des => des.GIA_TOI_THIEU, mo => mo.MapFrom(src => src.GIA_TOI_THIEU))
                .ForMember(des => des.LOAI_DOTHI_ID, mo => mo.MapFrom(src => src.LOAI_DOTHI_ID))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.LOAI, mo => mo.MapFrom(src => src.C_LOAI_DOTHI.LOAI))
                .ForMember(des => des.TEN_LOAI_DOTHI, mo => mo.MapFrom(src => src.C_LOAI_DOTHI.TEN_LOAI_DOTHI))
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.PHANVUNG_KINHTE_ID, mo => mo.MapFrom(src => src.PHANVUNG_KINHTE_ID))
                .ForMember(des => des.LOAI_DAT_ID, mo => mo.MapFrom(src => src.LOAI_DAT_ID))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID));
            // This map is the inverse of the one above: Id becomes DULIEU_BANGGIA_ID, and the
            // price, zone, land and creator members are copied back.
            Helpers.IgnoreAll<LoaiDoThiDTO, D_DULIEU_BANGGIA_DAT>(Mapper.CreateMap<LoaiDoThiDTO, D_DULIEU_BANGGIA_DAT>())
                .ForMember(des => des.DULIEU_BANGGIA_ID, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.PHANVUNG_KINHTE_ID, mo => mo.MapFrom(src => src.PHANVUNG_KINHTE_ID))
                .ForMember(des => des.LOAI_DAT_ID, mo => mo.MapFrom(src => src.LOAI_DAT_ID))
                .ForMember(des => des.GIA_TOI_DA, mo => mo.MapFrom(src => src.GIA_TOI_DA))
                .ForMember(des => des.GIA_TOI_THIEU, mo => mo.MapFrom(src => src.GIA_TOI_THIEU))
                .ForMember(des => des.LOAI_DOTHI_ID, mo => mo.MapFrom(src => src.LOAI_DOTHI_ID))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO));
        }
    }
}
