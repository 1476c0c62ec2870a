/*
 * Registers AutoMapper mappings in the static Mapper configuration for construction-material
 * categories, price decisions and their price rows. Entities are mapped to list, form and select
 * DTOs, and the form DTO is mapped back to the price-row entity for saving. Every map must exist
 * before any Mapper.Map call on these type pairs, so the method is meant to run once at startup.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia;
using dtos = ZALVATIA.CSDLGIA.Data.Dto;
using concretes = ZALVATIA.CSDLGIA.Data.Context;
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Static holder for the construction-material mapping setup; it keeps no state of its own.
    /// </summary>
    public class VatTuVatLieuXD
    {
        /// <summary>
        /// Each CreateMap call here stands alone, so the statements can be reordered without
        /// changing any map.
        /// </summary>
        public static void VatTuVatLieuXDConfig()
        {
            #region VatTuVatLieuXD
            // No member rules are given, so only members whose names match between the category
            // entity and the DTO are copied.
            Mapper.CreateMap<concretes.C_LOAI_VAT_LIEU_XD, dtos.HHDVNhaNuocDinhGia.DMVatTuVatLieuDTO>();

            // The form DTO, typed by its row DTO, takes its TEN_QUYETDINH_TTBS from the decision
            // number of the decision linked through D_BANGGIA_QUYETDINH2; all other members match
            // by name.
            Mapper.CreateMap<concretes.D_BANGGIA_QUYETDINH, dtos.BangGiaQuyetDinhFormDTO<dtos.HHDVNhaNuocDinhGia.DMVatTuVatLieuDTO>>()
            .ForMember(des => des.TEN_QUYETDINH_TTBS, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH2.SO_QUYET_DINH))
            .ForMember(des => des.HIEU_LUC_DEN, mo => mo.MapFrom(src => src.HIEU_LUC_DEN))
            .ForMember(des => des.HIEU_LUC_DEN, mo => mo.MapFrom(src => src.HIEU_LUC_DEN));

			Helpers.IgnoreAll<D_DULIEU_BANGGIA_VLXD, dtos.HHDVNhaNuocDinhGia.DMVatTuVatLieuDTO>(Mapper.CreateMap<D_DULIEU_BANGGIA_VLXD, dtos.HHDVNhaNuocDinhGia.DMVatTuVatLieuDTO>())
            .ForMember(des => des.DULIEU_BANGGIA_VLXD_ID, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_VLXD_ID))
            .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
            .ForMember(des => des.TEN_VAT_LIEU, mo => mo.MapFrom(src => src.TEN_VAT_LIEU))
            .ForMember(des => des.TEN_PHAN_LOAI_1, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_1))
            .ForMember(des => des.TEN_PHAN_LOAI_2, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_2))
            .ForMember(des => des.TEN_PHAN_LOAI_3, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_3))
            .ForMember(des => des.TEN_PHAN_LOAI_4, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_4))
            .ForMember(des => des.STT, mo => mo.MapFrom(src => src.SAP_XEP))
            .ForMember(des => des.DON_VI_TINH, mo => mo.MapFrom(src => src.DON_VI_TINH))
            .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.CAP))
            .ForMember(des => des.LA_GIA_CHI_TIET, mo => mo.MapFrom(src => src.LA_GIA_CHI_TIET))
            .ForMember(des => des.LA_CAP_NHO_NHAT, mo => mo.MapFrom(src => src.LA_GIA_CHI_TIET))
            .ForMember(des => des.DON_GIA, mo => mo.MapFrom(src => src.DON_GIA));


			// Flattens a price row for listing. Area code, status, unit, quarter, year, service
			// type and area name are read from the row's parent decision (D_BANGGIA_QUYETDINH),
			// and the area name goes one level deeper through its C_DIA_BAN. Id and
			// DULIEU_BANGGIA_VLXD_ID both carry the row key, and LOAI_VAT_LIEU_ID is cast to int
			// to fit LOAI_VAT_LIEU_XD_ID.
			Helpers.IgnoreAll<D_DULIEU_BANGGIA_VLXD, dtos.HHDVNhaNuocDinhGia.VatTuVatLieuDTO>(Mapper.CreateMap<D_DULIEU_BANGGIA_VLXD, dtos.HHDVNhaNuocDinhGia.VatTuVatLieuDTO>())
           .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_VLXD_ID))
           .ForMember(des => des.DULIEU_BANGGIA_VLXD_ID, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_VLXD_ID))
           .ForMember(des => des.LOAI_VAT_LIEU_XD_ID, mo => mo.MapFrom(src => (int)src.LOAI_VAT_LIEU_ID))
           .ForMember(des => des.DON_GIA, mo => mo.MapFrom(src => src.DON_GIA))
           .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
           .ForMember(des => des.MA_DIA_BAN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_DIA_BAN))
           .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
           .ForMember(des => des.TEN_VAT_LIEU, mo => mo.MapFrom(src => src.TEN_VAT_LIEU))
           .ForMember(des => des.DON_VI_TINH, mo => mo.MapFrom(src => src.DON_VI_TINH))
           .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
           .ForMember(des => des.QUY, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.QUY))
           .ForMember(des => des.NAM, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.NAM))
           .ForMember(des => des.TEN_PHAN_LOAI_1, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_1))
           .ForMember(des => des.TEN_PHAN_LOAI_2, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_2))
           .ForMember(des => des.TEN_PHAN_LOAI_3, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_3))
           .ForMember(des => des.TEN_PHAN_LOAI_4, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_4))
           .ForMember(des => des.LOAI_DICH_VU, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.LOAI_DICH_VU))
           .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
           .ForMember(des => des.LA_GIA_CHI_TIET, mo => mo.MapFrom(src => src.LA_GIA_CHI_TIET))
           .ForMember(des => des.TEN_DIA_BAN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.TEN_DIA_BAN))
           ;

			// Maps the form DTO back onto the price-row entity. Only the listed members are
			// written, so LOAI_VAT_LIEU_ID and the parent decision navigation are not set by this
			// map; STT goes back into SAP_XEP, and the creation date and creator are copied from
			// the DTO.
			Helpers.IgnoreAll<dtos.HHDVNhaNuocDinhGia.DMVatTuVatLieuDTO, D_DULIEU_BANGGIA_VLXD>(Mapper.CreateMap<dtos.HHDVNhaNuocDinhGia.DMVatTuVatLieuDTO, D_DULIEU_BANGGIA_VLXD>())
            .ForMember(des => des.DULIEU_BANGGIA_VLXD_ID, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_VLXD_ID))
            .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
            .ForMember(des => des.TEN_VAT_LIEU, mo => mo.MapFrom(src => src.TEN_VAT_LIEU))
            .ForMember(des => des.DON_GIA, mo => mo.MapFrom(src => src.DON_GIA))
            .ForMember(des => des.TEN_PHAN_LOAI_1, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_1))
            .ForMember(des => des.TEN_PHAN_LOAI_2, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_2))
            .ForMember(des => des.TEN_PHAN_LOAI_3, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_3))
            .ForMember(des => des.TEN_PHAN_LOAI_4, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_4))
            .ForMember(des => des.SAP_XEP, mo => mo.MapFrom(src => src.STT))
            .ForMember(des => des.DON_VI_TINH, mo => mo.MapFrom(src => src.DON_VI_TINH))
            .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.CAP))
            .ForMember(des => des.LA_GIA_CHI_TIET, mo => mo.MapFrom(src => src.LA_GIA_CHI_TIET))
            .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
            .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO));


			// Builds select-list entries for the category hierarchy. The id is the category key.
			// When LOAI_CHA_ID is set, the text appends the parent's name from C_LOAI_VAT_LIEU_XD2
			// in brackets: a child named Sand under a parent named Aggregates shows as "Sand
			// (Aggregates)", while a top-level category shows only its own name. TEN_CHA_GAN_NHAT
			// also takes the parent's name.
			Helpers.IgnoreAll<C_LOAI_VAT_LIEU_XD, DMVatLieuSelect>(Mapper.CreateMap<C_LOAI_VAT_LIEU_XD, dtos.HHDVNhaNuocDinhGia.DMVatLieuSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_VAT_LIEU_XD_ID))
                .ForMember(des => des.text, mo =>
                    mo.MapFrom(src => src.LOAI_CHA_ID != null ? src.TEN_VAT_LIEU + " (" + src.C_LOAI_VAT_LIEU_XD2.TEN_VAT_LIEU + ")" : src.TEN_VAT_LIEU))
                .ForMember(des => des.MA_PHAN_CAP, mo => mo.MapFrom(src => src.MA_PHAN_CAP))
                .ForMember(des => des.LOAI_CHA_ID, mo => mo.MapFrom(src => src.LOAI_CHA_ID))
                .ForMember(des => des.LA_CAP_NHO_NHAT, mo => mo.MapFrom(src => src.LA_CAP_NHO_NHAT))
                .ForMember(des => des.TEN_CHA_GAN_NHAT, mo => mo.MapFrom(src => src.C_LOAI_VAT_LIEU_XD2.TEN_VAT_LIEU))
                ;

            #endregion VatTuVatLieuXD
        }
    }
}
