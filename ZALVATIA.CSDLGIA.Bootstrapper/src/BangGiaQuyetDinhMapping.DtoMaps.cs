/*
 * Registers ten maps in AutoMapper's static configuration, each from an entity type to a DTO, with
 * two of them targeting FileDTO. Config creates them all in one pass and shares nothing but the
 * global Mapper setup, so it must run before any Mapper.Map call for these pairs. Members not
 * named in a ForMember are filled by AutoMapper's same-name matching. The explicit rules flatten
 * linked records into flat fields, put names where ids might be expected, and turn file bytes into
 * text.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Text;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public partial class BangGiaQuyetDinhMapping
    {
        /// <summary>
        /// Each map goes into the static Mapper API, so this has to run during startup, before any
        /// mapping that relies on these pairs.
        /// </summary>
        public static void Config()
        {
            // DIA_BAN_ID receives the TEN_DIA_BAN text of C_DIA_BAN2, not an id. CAP_DIA_BAN_ID
            // takes the DON_VI_ID of the linked D_BANGGIA_QUYETDINH, and CAP_DIA_BAN_ID_TDG takes
            // the DON_VI_TD_ID of the linked D_BANGGIA_QUYETDINH_TDG. MUC_DICH_TDG is null when no
            // D_BANGGIA_QUYETDINH_TDG is linked.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDG_NDBDS, DonViDataDTO>()
                .ForMember(mo => mo.DIA_BAN_ID, mo => mo.MapFrom(src => src.C_DIA_BAN2.TEN_DIA_BAN))
                .ForMember(mo => mo.CAP_DIA_BAN_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(mo => mo.CAP_DIA_BAN_ID_TDG, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.DON_VI_TD_ID))
                .ForMember(mo => mo.MUC_DICH_TDG, mo => mo.MapFrom(src => (src.D_BANGGIA_QUYETDINH_TDG != null) ? src.D_BANGGIA_QUYETDINH_TDG.MUC_DICH_TDG : null));


            // TEN_FILE becomes "" when null. DATA_FILE is set after mapping: an empty byte array
            // yields "", any other array is decoded as ASCII, so bytes above 127 come out as '?'.
            // A null DATA_FILE also yields "".
            Mapper.CreateMap<D_BANGGIA_FILE, FileDTO>()
                .ForMember(mo => mo.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(mo => mo.TEN_FILE, mo => mo.MapFrom(src => (src.TEN_FILE == null) ? "" : src.TEN_FILE))
                .ForMember(mo => mo.BANGGIA_QUYETDINH_TDG_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_TDG_ID))
                .ForMember(mo => mo.BANGGIA_QUYETDINH_TTMS_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_TTMS_ID))
                .AfterMap((src, des) => des.DATA_FILE = (src.DATA_FILE != null && src.DATA_FILE.Length > 0) ? Encoding.ASCII.GetString(src.DATA_FILE) : "");

            // Fills the DTO's generic ID and TEN_OBJECT members from the entity's own key and its
            // SO_QUYET_DINH. All other members are left to same-name matching.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, D_BANGGIA_QUYETDINHDTO>()
            .ForMember(mo => mo.ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
            .ForMember(mo => mo.TEN_OBJECT, mo => mo.MapFrom(src => src.SO_QUYET_DINH));

            // NGUOI_TAO is filled with the UserName of the linked ASPNETUSER record.
            Mapper.CreateMap<HI_BANGGIA_QUYETDINH, HI_BANGGIA_QUYETDINHDTO>()
            .ForMember(mo => mo.ID, mo => mo.MapFrom(src => src.HI_BANGGIA_QUYETDINH_ID))
            .ForMember(mo => mo.NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName));

            // TEN_FILE and DATA_FILE follow the same null-to-empty and ASCII rules as the
            // D_BANGGIA_FILE map above.
            Mapper.CreateMap<BC_FILE, FileDTO>()
            .ForMember(mo => mo.BC_TINHHINH_GCTT_ID, mo => mo.MapFrom(src => (int)src.BC_TINHHINH_GCTT_ID))
            .ForMember(mo => mo.TEN_FILE, mo => mo.MapFrom(src => (src.TEN_FILE == null) ? "" : src.TEN_FILE))
            .ForMember(mo => mo.BC_FILE_ID, mo => mo.MapFrom(src => src.BC_FILE_ID))
            .ForMember(mo => mo.IS_IMPORT, mo => mo.MapFrom(src => src.IS_IMPORT))
            .AfterMap((src, des) => des.DATA_FILE = (src.DATA_FILE != null && src.DATA_FILE.Length > 0) ? Encoding.ASCII.GetString(src.DATA_FILE) : "");

            // Copies display values from four linked records: the unit name from C_DON_VI_TINH,
            // the two area names from C_DIA_BAN1 and C_DIA_BAN2, and IS_KHUNG_GIA from
            // LA_KHUNG_GIA of CH_FORM_NHAP.
            Mapper.CreateMap<CH_BANG_GIA, BangGiaDTO>()
                .ForMember(mo => mo.TEN_DON_VI_TINH, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                .ForMember(mo => mo.TEN_DIA_BAN1, mo => mo.MapFrom(src => src.C_DIA_BAN1.TEN_DIA_BAN))
                .ForMember(mo => mo.TEN_DIA_BAN2, mo => mo.MapFrom(src => src.C_DIA_BAN2.TEN_DIA_BAN))
                .ForMember(mo => mo.IS_KHUNG_GIA, mo => mo.MapFrom(src => src.CH_FORM_NHAP.LA_KHUNG_GIA));

            // TEN_COT, KIEU_GIA_TRI and COT_CHA_ID all come from the linked CH_COT record.
            Mapper.CreateMap<CH_BANG_GIA_COT, BangGiaCotDTO>()
                .ForMember(mo => mo.TEN_COT, mo => mo.MapFrom(src => src.CH_COT.TEN_COT))
                .ForMember(mo => mo.KIEU_GIA_TRI, mo => mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI))
                .ForMember(mo => mo.COT_CHA_ID, mo => mo.MapFrom(src => src.CH_COT.COT_CHA_ID));

            // Column metadata comes from CH_COT and LA_CHA from CH_BANG_GIA_HANG. IS_HE_SO is 0
            // only when KIEU_GIA_TRI equals "label" exactly. The comparison is case-sensitive, so
            // "Label", "number" or null each yield 1.
            Mapper.CreateMap<CH_BANG_GIA_HANG_DULIEU, BangGiaHangDataDTO>()
                .ForMember(mo => mo.KIEU_GIA_TRI, mo => mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI))
                .ForMember(mo => mo.VI_TRI, mo => mo.MapFrom(src => src.CH_COT.VI_TRI))
                .ForMember(mo => mo.LA_CHA, mo => mo.MapFrom(src => src.CH_BANG_GIA_HANG.LA_CHA))
                .ForMember(mo => mo.COT_CHA_ID, mo => mo.MapFrom(src => src.CH_COT.COT_CHA_ID))
                .ForMember(mo => mo.IS_HE_SO, mo => mo.MapFrom(src => (src.CH_COT.KIEU_GIA_TRI == "label") ? 0 : 1))
                .ForMember(mo => mo.COMPONENT_NAME, mo => mo.MapFrom(src => src.CH_COT.COMPONENT_NAME));

            // Uses the same IS_HE_SO rule as the map above. Most members are named explicitly
            // although they would match by name anyway. The ones that differ come from CH_COT
            // (KIEU_GIA_TRI, VI_TRI, COT_CHA_ID, COMPONENT_NAME) and from CH_BANG_GIA_HANG
            // (LA_CHA).
            Mapper.CreateMap<D_DULIEU_BANGGIA_CAUHINH, D_DULIEU_BANGGIA_CAUHINHDTO>()
                .ForMember(mo => mo.BANG_GIA_HANG_ID, mo => mo.MapFrom(src => src.BANG_GIA_HANG_ID))
                .ForMember(mo => mo.HANG_DULIEU_ID, mo => mo.MapFrom(src => src.HANG_DULIEU_ID))
                .ForMember(mo => mo.IS_HE_SO, mo => mo.MapFrom(src => (src.CH_COT.KIEU_GIA_TRI == "label") ? 0 : 1))
                .ForMember(mo => mo.COT_ID, mo => mo.MapFrom(src => src.COT_ID))
                .ForMember(mo => mo.COT_CHA_ID, mo => mo.MapFrom(src => src.CH_COT.COT_CHA_ID))
                .ForMember(mo => mo.TEN_KV_DV_HC, mo => mo.MapFrom(src => src.TEN_KV_DV_HC))
                .ForMember(mo => mo.GIA_TRI, mo => mo.MapFrom(src => src.GIA_TRI))
                .ForMember(mo => mo.GIA_TRI_OLD, mo => mo.MapFrom(src => src.GIA_TRI_OLD))
                .ForMember(mo => mo.HE_SO, mo => mo.MapFrom(src => src.HE_SO))
                .ForMember(mo => mo.KIEU_GIA_TRI, mo => mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI))
                .ForMember(mo => mo.VI_TRI, mo => mo.MapFrom(src => src.CH_COT.VI_TRI))
                .ForMember(mo => mo.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(mo => mo.LA_CHA, mo => mo.MapFrom(src => src.CH_BANG_GIA_HANG.LA_CHA))
                .ForMember(mo => mo.COMPONENT_NAME, mo => mo.MapFrom(src => src.CH_COT.COMPONENT_NAME))
                .ForMember(mo => mo.CH_BANG_GIA_ID, mo => mo.MapFrom(src => src.CH_BANG_GIA_ID));           

            // All members are copied by name except ID, which receives the same
            // BANGGIA_QUYETDINH_TDG_ID value as the member of that name.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH_TDG, D_BANGGIA_QUYETDINH_TDGDTO>()
                .ForMember(mo => mo.ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_TDG_ID))
                .ForMember(mo => mo.BANGGIA_QUYETDINH_TDG_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_TDG_ID))
                .ForMember(mo => mo.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(mo => mo.LOAI_TAI_SAN_ID, mo => mo.MapFrom(src => src.LOAI_TAI_SAN_ID))
                .ForMember(mo => mo.THOIDIEM_THAMDINH, mo => mo.MapFrom(src => src.THOIDIEM_THAMDINH))
                .ForMember(mo => mo.MUC_DICH_TDG, mo => mo.MapFrom(src => src.MUC_DICH_TDG))
                .ForMember(mo => mo.THOI_HAN_TDG, mo => mo.MapFrom(src => src.THOI_HAN_TDG))
                .ForMember(mo => mo.SO_VAN_BAN_TDG, mo => mo.MapFrom(src => src.SO_VAN_BAN_TDG))
                .ForMember(mo => mo.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(mo => mo.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(mo => mo.DON_VI_TD_ID, mo => mo.MapFrom(src => src.DON_VI_TD_ID))
                .ForMember(mo => mo.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
        }
    }
}
