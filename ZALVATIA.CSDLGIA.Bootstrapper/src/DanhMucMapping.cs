/*
 * Registers AutoMapper maps on the static Mapper between database entities (position, area,
 * public-service and catalogue records) and the DTOs used by list and edit screens and by id/text
 * select lists. The two static methods each add their own group of type pairs to the one global
 * configuration, and no pair is registered by both. Both must run before any Mapper.Map call for
 * these pairs. Most maps are one-way. The reverse maps write DTO values back into entities and
 * leave out display-only members.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Holds map registrations only. Each method just calls Mapper.CreateMap, so calling a method
    /// twice registers its pairs again.
    /// </summary>
    public static class DanhMucMapping
    {
        /// <summary>
        /// Registers the position, area and public-service maps, plus the area select list.
        /// </summary>
        public static void DanhMuc()
        {
            #region ViTri
            // Shapes a position into the id/text pair a select list reads. The status goes along
            // so the caller can tell active and inactive entries apart.
            Mapper.CreateMap<C_VI_TRI, ViTriDatDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.VI_TRI_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_VI_TRI))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI));
            #endregion ViTri

            #region ViTriDat
            // TEN_NGUOI_TAO joins the creator's login and full name through the ASPNETUSER
            // navigation. For example, UserName "u01" and FullName "Tran An" give "u01 - Tran An".
            Mapper.CreateMap<C_VI_TRI, ViTriDatDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.VI_TRI_ID))
                .ForMember(des => des.VI_TRI, mo => mo.MapFrom(src => src.VI_TRI))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                ;
            // Only VI_TRI is configured explicitly, so every other entity member is filled by
            // AutoMapper's default matching of same-named members.
            Mapper.CreateMap<ViTriDatDTO, C_VI_TRI>()
                .ForMember(des => des.VI_TRI, mo => mo.MapFrom(src => src.VI_TRI));
            #endregion ViTri
            #region DIA_BAN
            // Both Id and MaDiaBan come from MA_DIA_BAN, so the area code itself serves as the
            // DTO's key. The two AP_DUNG dates are renamed to TuNgay and DenNgay.
            Mapper.CreateMap<C_DIA_BAN, DiaBanDTO>()
                .IgnoreAll()
                .ForMember(des => des.MaDiaBan, mo => mo.MapFrom(src => src.MA_DIA_BAN))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.MA_DIA_BAN))
                .ForMember(des => des.MaDiaBanCha, mo => mo.MapFrom(src => src.MA_DIA_BAN_CHA))
                .ForMember(des => des.TenDiaBan, mo => mo.MapFrom(src => src.TEN_DIA_BAN))
                .ForMember(des => des.MaPhanCap, mo => mo.MapFrom(src => src.MA_PHAN_CAP))
                .ForMember(des => des.MaTinh, mo => mo.MapFrom(src => src.MA_TINH))
                .ForMember(des => des.MaHuyen, mo => mo.MapFrom(src => src.MA_HUYEN))
                .ForMember(des => des.MaXa, mo => mo.MapFrom(src => src.MA_XA))
                .ForMember(des => des.Cap, mo => mo.MapFrom(src => src.CAP))
                .ForMember(des => des.TuNgay, mo => mo.MapFrom(src => src.AP_DUNG_TU_NGAY))
                .ForMember(des => des.DenNgay, mo => mo.MapFrom(src => src.AP_DUNG_DEN_NGAY));
            // The reverse map takes MA_DIA_BAN from MaDiaBan and ignores Id. A caller that changes
            // only Id does not change the entity's code.
            Mapper.CreateMap<DiaBanDTO, C_DIA_BAN>()
                .IgnoreAll()
                .ForMember(des => des.MA_DIA_BAN, mo => mo.MapFrom(src => src.MaDiaBan))
                .ForMember(des => des.TEN_DIA_BAN, mo => mo.MapFrom(src => src.TenDiaBan))
                .ForMember(des => des.MA_DIA_BAN_CHA, mo => mo.MapFrom(src => src.MaDiaBanCha))
                .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.Cap))
                .ForMember(des => des.MA_PHAN_CAP, mo => mo.MapFrom(src => src.MaPhanCap))
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.MaTinh))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.MaHuyen))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.MaXa))
                .ForMember(des => des.AP_DUNG_TU_NGAY, mo => mo.MapFrom(src => src.TuNgay))
                .ForMember(des => des.AP_DUNG_DEN_NGAY, mo => mo.MapFrom(src => src.DenNgay));
            #endregion DIA_BAN

            #region DichVuCongIch
            // Id comes from the numeric DICHVU_CONGICH_ID. The creator label is built the same way
            // as for positions.
            Mapper.CreateMap<C_DICHVU_CONGICH, DMDichVuCongIchDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DICHVU_CONGICH_ID))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName));
            // No members are configured here, so this reverse map rests entirely on same-name
            // matching.
            Mapper.CreateMap<DMDichVuCongIchDTO, C_DICHVU_CONGICH>();
            // Select-list shape for public services: the id, the service name as text, and the
            // status.
            Mapper.CreateMap<C_DICHVU_CONGICH, DMDichVuCongIchDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.DICHVU_CONGICH_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DICH_VU))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
            // DichVuCongIchDTO is a separate type from DMDichVuCongIchDTO and needs its own map
            // into the same entity.
            Mapper.CreateMap<DichVuCongIchDTO, C_DICHVU_CONGICH>();
            #endregion DichVuCongIch

            #region DiaBan3Cap
            // The select entry keeps Cap and MaDiaBanCha next to id/text, so a list of areas can
            // be narrowed by level and by parent code.
            Mapper.CreateMap<C_DIA_BAN, DiaBanSelect>()
                .IgnoreAll()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_DIA_BAN))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DIA_BAN))
                .ForMember(des => des.Cap, mo => mo.MapFrom(src => src.CAP))
                .ForMember(des => des.MaDiaBanCha, mo => mo.MapFrom(src => src.MA_DIA_BAN_CHA));
            #endregion DiaBan3Cap
        }

        /// <summary>
        /// Registers the catalogue (C_DANHMUC) maps.
        /// </summary>
        public static void DanhMucConfig()
        {
            #region DoiTuong

            // cDanhMuc receives the whole source entity. Appending "" turns a null TEN_DANHMUC
            // into an empty string, so text is never null.
            Mapper.CreateMap<C_DANHMUC, DanhMucDTOSelect>()
                .IgnoreAll()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.ComponentName, mo => mo.MapFrom(src => src.COMPONENT_NAME))
                .ForMember(des => des.cDanhMuc, mo => mo.MapFrom(src => src))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DANHMUC + ""));

            // ID and Id both take the entity ID. RefTitleOfLOAI_DICHVU_ID reads the service-type
            // name through the C_LOAI_DICHVU navigation. TEN_NGUOI_TAO here holds only the
            // UserName, with no full name.
            Mapper.CreateMap<C_DANHMUC, DanhMucDTO>()
            .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
            .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
            .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
            .ForMember(des => des.RefTitleOfLOAI_DICHVU_ID, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
            .ForMember(des => des.MA_DANHMUC, mo => mo.MapFrom(src => src.MA_DANHMUC))
            .ForMember(des => des.TEN_DANHMUC, mo => mo.MapFrom(src => src.TEN_DANHMUC))
            .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
            .ForMember(des => des.URL, mo => mo.MapFrom(src => src.URL))
            .ForMember(des => des.COMPONENT_NAME, mo => mo.MapFrom(src => src.COMPONENT_NAME))
            .ForMember(des => des.COMPONENT_ONLY, mo => mo.MapFrom(src => src.COMPONENT_ONLY))
            .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
            .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
            .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO))
            .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Writes back only the stored columns. Id, RefTitleOfLOAI_DICHVU_ID and TEN_NGUOI_TAO
            // are display values with no map back. TRANG_THAI is not listed, so it moves only by
            // same-name matching.
            Mapper.CreateMap<DanhMucDTO, C_DANHMUC>()
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.LOAI_DICHVU_ID, mo => mo.MapFrom(src => src.LOAI_DICHVU_ID))
                .ForMember(des => des.MA_DANHMUC, mo => mo.MapFrom(src => src.MA_DANHMUC))
                .ForMember(des => des.TEN_DANHMUC, mo => mo.MapFrom(src => src.TEN_DANHMUC))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.URL, mo => mo.MapFrom(src => src.URL))
                .ForMember(des => des.COMPONENT_NAME, mo => mo.MapFrom(src => src.COMPONENT_NAME))
                .ForMember(des => des.COMPONENT_ONLY, mo => mo.MapFrom(src => src.COMPONENT_ONLY))
                .ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOITAO_ID))
                .ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAYTAO));
            #endregion DoiTuong
        }
    }
}
