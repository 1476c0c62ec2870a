/*
 * Registers AutoMapper type maps in the static Mapper configuration when a BangGiaQuyetDinhMapping
 * is constructed, so the constructor must have run before any Mapper.Map call that uses these type
 * pairs. There are three kinds of map. Entity-to-DTO maps flatten values from related objects.
 * Maps from the _TDG source types fill the D_BANGGIA_QUYETDINH and D_DULIEU_BANGGIA types under
 * some renamed members. Maps from a type to itself copy values between two instances. Each
 * ForMember ties a destination member to a source expression; AutoMapper's name matching still
 * fills other destination members that have a same-named source member.
 */
using AutoMapper;

using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Context;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public partial class BangGiaQuyetDinhMapping
    {
        /// <summary>
        /// All work happens in this constructor and nothing is stored on the instance, so its only
        /// effect is on the shared static Mapper configuration, which every caller of Mapper.Map in
        /// the process sees. The order of the CreateMap calls below does not decide which map is
        /// used, because AutoMapper picks a map by the source and destination types given to Map.
        /// </summary>
        public BangGiaQuyetDinhMapping()
        {
            // Several DTO members come from related objects rather than from the entity's own
            // members. MA_TINH, MA_HUYEN, MA_XA and TEN_DIA_BAN come from C_DIA_BAN,
            // TEN_DOANH_NGHIEP from C_DOANH_NGHIEP, SO_QUYET_DINH from the related
            // D_BANGGIA_QUYETDINH2, and the two user fields from ASPNETUSER. UPDATED_BY receives
            // the user's FullName and USER_NAME the UserName, so the DTO carries text rather than
            // a user key. These related objects must be reachable from the source entity when Map
            // runs for those values to be filled.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO>()
                .ForMember(mo => mo.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(mo => mo.MA_TINH, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_TINH))
                .ForMember(mo => mo.MA_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_HUYEN))
                .ForMember(mo => mo.MA_XA, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_XA))
                .ForMember(mo => mo.UPDATED_BY, mo => mo.MapFrom(src => src.ASPNETUSER.FullName))
                .ForMember(mo => mo.USER_NAME, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(mo => mo.SO_QUYET_DINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH2.SO_QUYET_DINH))
                .ForMember(mo => mo.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO))
                .ForMember(mo => mo.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO))
                .ForMember(mo => mo.TEN_DOANH_NGHIEP, mo => mo.MapFrom(src => src.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP))
                .ForMember(mo => mo.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(mo => mo.NGAY_GUI, mo => mo.MapFrom(src => src.NGAY_GUI))
                .ForMember(mo => mo.NGAY_DUYET, mo => mo.MapFrom(src => src.NGAY_DUYET))
                .ForMember(mo => mo.TEN_DIA_BAN, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN))
                .ForMember(mo => mo.QUY, mo => mo.MapFrom(src => src.QUY))
                .ForMember(mo => mo.NAM, mo => mo.MapFrom(src => src.NAM));

            // Maps the DTO onto its own type so one BangGiaQuyetDinhDTO can be copied into
            // another, for example with Mapper.Map(source, existingTarget). Only the ID,
            // SO_QUYET_DINH and IS_CAPNHAT_HESO are configured explicitly; because both sides are
            // the same type, every other member is copied by name matching.
            Mapper.CreateMap<BangGiaQuyetDinhDTO, BangGiaQuyetDinhDTO>()
                .ForMember(mo => mo.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(mo => mo.SO_QUYET_DINH, mo => mo.MapFrom(src => src.SO_QUYET_DINH))
                .ForMember(mo => mo.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO));

            #region HI_BANGGIA_QUYETDINH
            /// <summary>
            /// Map từ database bảng giá lưu D_BANGGIA_QUYETDINH_TDG => D_BANGGIA_QUYETDINH
            /// </summary>
            Mapper.CreateMap<D_BANGGIA_QUYETDINH_TDG, D_BANGGIA_QUYETDINH>()
                .ForMember(mo => mo.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(mo => mo.MA_TINH, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_TINH))
                .ForMember(mo => mo.MA_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_HUYEN))
                .ForMember(mo => mo.MA_XA, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_XA))
                .ForMember(mo => mo.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => 0))
                .ForMember(mo => mo.NGAY_BDAU_TINH_GIA, mo => mo.MapFrom(src => src.NGAY_BDAU_THUC_HIEN))
                .ForMember(mo => mo.NGAY_KTHUC_TINH_GIA, mo => mo.MapFrom(src => src.NGAY_BDAU_THUC_HIEN))
                .ForMember(mo => mo.TEN_DOANH_NGHIEP, mo => mo.MapFrom(src => src.THEODOIGIA_DOANHNGHIEP.TEN_DOANHNGHIEP))
                .ForMember(mo => mo.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(mo => mo.NGAY_GUI, mo => mo.MapFrom(src => src.THEODOIGIA_DOANHNGHIEP.THOIGIAN_GUI_GIA))
                .ForMember(mo => mo.NGAY_DUYET, mo => mo.MapFrom(src => src.NGAY_BDAU_THUC_HIEN))
                .ForMember(mo => mo.TEN_DIA_BAN, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN))
                .ForMember(mo => mo.QUY, mo => mo.MapFrom(src => src.QUY))
                .ForMember(mo => mo.NAM, mo => mo.MapFrom(src => src.NAM));

            // Turns a D_DULIEU_BANGGIA_TDG_TAISAN row into a D_DULIEU_BANGGIA row. BANGGIA_ID
            // takes DULIEU_TAISAN_ID, so the new row keeps the source row's id as its key; every
            // other configured member has the same name on both sides. The D_BANGGIA_QUYETDINH_TDG
            // map above fills the matching header. There, IS_CAPNHAT_HESO is forced to 0 whatever
            // the source holds, NGAY_BDAU_TINH_GIA and NGAY_DUYET both take NGAY_BDAU_THUC_HIEN,
            // and location and company values are read through C_DIA_BAN and
            // THEODOIGIA_DOANHNGHIEP.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDG_TAISAN, D_DULIEU_BANGGIA>()
                .ForMember(mo => mo.BANGGIA_ID, mo => mo.MapFrom(src => src.DULIEU_TAISAN_ID))
                .ForMember(mo => mo.SO_TINH_TRANG, mo => mo.MapFrom(src => src.SO_TINH_TRANG))
                .ForMember(mo => mo.SO_PHONG, mo => mo.MapFrom(src => src.SO_PHONG))
                .ForMember(mo => mo.NGAY_BATDAU, mo => mo.MapFrom(src => src.NGAY_BATDAU))
                .ForMember(mo => mo.NGAY_KETTHUC, mo => mo.MapFrom(src => src.NGAY_KETTHUC))
                .ForMember(mo => mo.DANGCU_ID, mo => mo.MapFrom(src => src.DANGCU_ID))
                .ForMember(mo => mo.BIENPHAP_ID, mo => mo.MapFrom(src => src.BIENPHAP_ID))
                .ForMember(mo => mo.PP_TINH_GIA, mo => mo.MapFrom(src => src.PP_TINH_GIA))
                .ForMember(mo => mo.NGUYEN_NHAN_ID, mo => mo.MapFrom(src => src.NGUYEN_NHAN_ID))
                .ForMember(mo => mo.IS_LYDO, mo => mo.MapFrom(src => src.IS_LYDO))
                .ForMember(mo => mo.IS_NHA_CN, mo => mo.MapFrom(src => src.IS_NHA_CN))
                .ForMember(mo => mo.MUC_DO, mo => mo.MapFrom(src => src.MUC_DO))
                .ForMember(mo => mo.GIA_MOI, mo => mo.MapFrom(src => src.GIA_MOI))
                .ForMember(mo => mo.SO_TAI_SAN, mo => mo.MapFrom(src => src.SO_TAI_SAN))
                .ForMember(mo => mo.SO_LUONG, mo => mo.MapFrom(src => src.SO_LUONG))
                .ForMember(mo => mo.GIA_TRI_CON_LAI, mo => mo.MapFrom(src => src.GIA_TRI_CON_LAI))
                .ForMember(mo => mo.NAM_SU_DUNG, mo => mo.MapFrom(src => src.NAM_SU_DUNG))
                .ForMember(mo => mo.NAM_BAT_DAU, mo => mo.MapFrom(src => src.NAM_BAT_DAU))
                .ForMember(mo => mo.NAM_KET_THUC, mo => mo.MapFrom(src => src.NAM_KET_THUC))
                .ForMember(mo => mo.ID_QSD_DAT_NHA, mo => mo.MapFrom(src => src.ID_QSD_DAT_NHA))
                .ForMember(mo => mo.NGUON_GIA, mo => mo.MapFrom(src => src.NGUON_GIA))
                .ForMember(mo => mo.NGAY_CHUNG_TU, mo => mo.MapFrom(src => src.NGAY_CHUNG_TU))
                .ForMember(mo => mo.NGAY_BAN_GIAO, mo => mo.MapFrom(src => src.NGAY_BAN_GIAO))
                .ForMember(mo => mo.NGAY_QUYET_TOAN, mo => mo.MapFrom(src => src.NGAY_QUYET_TOAN))
                .ForMember(mo => mo.NGAY_NHAP_LIEU, mo => mo.MapFrom(src => src.NGAY_NHAP_LIEU))
                .ForMember(mo => mo.NGAY_TINH_GIA, mo => mo.MapFrom(src => src.NGAY_TINH_GIA))
                .ForMember(mo => mo.NGUON_GOC, mo => mo.MapFrom(src => src.NGUON_GOC))
                .ForMember(mo => mo.ID_CSHN, mo => mo.MapFrom(src => src.ID_CSHN))
                .ForMember(mo => mo.ID_DVHC, mo => mo.MapFrom(src => src.ID_DVHC))
                .ForMember(mo => mo.ID_NGHI_DINH, mo => mo.MapFrom(src => src.ID_NGHI_DINH))
                .ForMember(mo => mo.ID_QD_MUC_DO, mo => mo.MapFrom(src => src.ID_QD_MUC_DO))
                .ForMember(mo => mo.ID_QD_PHE_DUYET, mo => mo.MapFrom(src => src.ID_QD_PHE_DUYET))
                .ForMember(mo => mo.ID_QLCL, mo => mo.MapFrom(src => src.ID_QLCL))
                .ForMember(mo => mo.NGUYEN_GIA, mo => mo.MapFrom(src => src.NGUYEN_GIA));

            // A second source type for the same D_DULIEU_BANGGIA target. Here BANGGIA_ID takes
            // DULIEU_DATNHA_ID, so a target row's key comes from whichever source type was mapped
            // into it. Besides the key, MUCDICH_SD_ID goes to MUCDICH_ID, LOAI_DAT to HANG_MUC and
            // DIEN_TICH_TT to DIEN_TICH. Target members that neither this map nor name matching
            // fills are left untouched, so on a new object they keep their default values.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDG_NDBDS, D_DULIEU_BANGGIA>()
                .ForMember(mo => mo.BANGGIA_ID, mo => mo.MapFrom(src => src.DULIEU_DATNHA_ID))
                .ForMember(mo => mo.HINH_THUC_ID, mo => mo.MapFrom(src => src.HINH_THUC_ID))
                .ForMember(mo => mo.MUCDICH_ID, mo => mo.MapFrom(src => src.MUCDICH_SD_ID))
                .ForMember(mo => mo.HANG_MUC, mo => mo.MapFrom(src => src.LOAI_DAT))
                .ForMember(mo => mo.DIEN_TICH, mo => mo.MapFrom(src => src.DIEN_TICH_TT))
                .ForMember(mo => mo.DIEN_TICH_QSD, mo => mo.MapFrom(src => src.DIEN_TICH_QSD))
                .ForMember(mo => mo.DIEN_TICH_XDCT, mo => mo.MapFrom(src => src.DIEN_TICH_XDCT))
                .ForMember(mo => mo.GIA_DAT, mo => mo.MapFrom(src => src.GIA_DAT))
                .ForMember(mo => mo.GIA_CHIET_KHAU, mo => mo.MapFrom(src => src.GIA_CHIET_KHAU))
                .ForMember(mo => mo.GIA_DAT_QSD, mo => mo.MapFrom(src => src.GIA_DAT_QSD))
                .ForMember(mo => mo.GIA_CHIET_KHAU_QSD, mo => mo.MapFrom(src => src.GIA_CHIET_KHAU_QSD))
                .ForMember(mo => mo.THANH_TIEN, mo => mo.MapFrom(src => src.THANH_TIEN))
                .ForMember(mo => mo.NGAY_HIEU_LUC, mo => mo.MapFrom(src => src.NGAY_HIEU_LUC))
                .ForMember(mo => mo.NGAY_KY, mo => mo.MapFrom(src => src.NGAY_KY))
                .ForMember(mo => mo.MOCTIEU_ID, mo => mo.MapFrom(src => src.MOCTIEU_ID))
                .ForMember(mo => mo.MUC_DO, mo => mo.MapFrom(src => src.MUC_DO))
                .ForMember(mo => mo.IS_QSDDAT, mo => mo.MapFrom(src => src.IS_QSDDAT))
                .ForMember(mo => mo.DVHC_QUADOI, mo => mo.MapFrom(src => src.DVHC_QUADOI))
                .ForMember(mo => mo.THANH_TIEN_CHIET_KHAU, mo => mo.MapFrom(src => src.THANH_TIEN_CHIET_KHAU))
                .ForMember(mo => mo.THANH_TIEN_CHIET_KHAU_QSD, mo => mo.MapFrom(src => src.THANH_TIEN_CHIET_KHAU_QSD))
                .ForMember(mo => mo.ID_QUYHOACH_TAMNGHI, mo => mo.MapFrom(src => src.ID_QUYHOACH_TAMNGHI))
                .ForMember(mo => mo.ID_PHANLOAI_HUYEN, mo => mo.MapFrom(src => src.ID_PHANLOAI_HUYEN))
                .ForMember(mo => mo.ID_PHANLOAI_XA, mo => mo.MapFrom(src => src.ID_PHANLOAI_XA))
                .ForMember(mo => mo.ID_PHANLOAI_DB_TT, mo => mo.MapFrom(src => src.ID_PHANLOAI_DB_TT))
                .ForMember(mo => mo.ID_PHANLOAI_QSD, mo => mo.MapFrom(src => src.ID_PHANLOAI_QSD))
                .ForMember(mo => mo.NGUYEN_GIA, mo => mo.MapFrom(src => src.NGUYEN_GIA))
                .ForMember(mo => mo.IS_TANGDAN, mo => mo.MapFrom(src => src.IS_TANGDAN))
                .ForMember(mo => mo.SO_TANG, mo => mo.MapFrom(src => src.SO_TANG))
                .ForMember(mo => mo.NGUYEN_GIA_DIEUCHINH, mo => mo.MapFrom(src => src.NGUYEN_GIA_DIEUCHINH));

            #endregion

            // FileDTO is filled from two source types. This map sets BANGGIA_FILE_ID and
            // BANGGIA_QUYETDINH_ID, while the BC_FILE map further down sets FILE_TMP_ID and
            // QUYETDINH_TEMP_ID, the latter taken from BC_QUYETDINH_TMP_ID. Both set FILE_NAME and
            // FILE_SIZE, so code reading a FileDTO has to know which source filled it before
            // relying on its id members.
            Mapper.CreateMap<D_BANGGIA_FILE, FileDTO>()
                .ForMember(o => o.BANGGIA_FILE_ID, mo => mo.MapFrom(src => src.BANGGIA_FILE_ID))
                .ForMember(o => o.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(o => o.FILE_NAME, mo => mo.MapFrom(src => src.FILE_NAME))
                .ForMember(o => o.FILE_SIZE, mo => mo.MapFrom(src => src.FILE_SIZE));

            // Self map for copying a D_BANGGIA_QUYETDINH onto another instance. Only the ID is
            // configured explicitly and the other same-named members follow by convention, so the
            // copy carries the source's key as well as its data.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, D_BANGGIA_QUYETDINH>()
                .ForMember(mo => mo.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID));

            // Same pattern for HI_BANGGIA_QUYETDINH: HI_BG_QUYETDINH_ID is copied too, so a caller
            // that wants a copy under a new key has to set that key itself after mapping.
            Mapper.CreateMap<HI_BANGGIA_QUYETDINH, HI_BANGGIA_QUYETDINH>()
                .ForMember(mo => mo.HI_BG_QUYETDINH_ID, mo => mo.MapFrom(src => src.HI_BG_QUYETDINH_ID));

            #region | Chuẩn hóa từ file chót nguồn QGIA

            /// <summary>
            /// Map từ tạm sang file bảng giá gốc
            /// </summary>
            Mapper.CreateMap<BC_FILE, FileDTO>()
                .ForMember(o => o.FILE_TMP_ID, mo => mo.MapFrom(src => src.FILE_TMP_ID))
                .ForMember(o => o.QUYETDINH_TEMP_ID, mo => mo.MapFrom(src => src.BC_QUYETDINH_TMP_ID))
                .ForMember(o => o.FILE_NAME, mo => mo.MapFrom(src => src.FILE_NAME))
                .ForMember(o => o.FILE_SIZE, mo => mo.MapFrom(src => src.FILE_SIZE));

            /// <summary>
            /// Map từ tạm thông tin hàng hóa => bảng giá thông tin hàng hóa
            /// </summary>
            Mapper.CreateMap<CH_BANG_GIA, CH_BANG_GIA>(MemberList.None)
                .ForMember(o => o.CH_BANG_GIA_ID, mo => mo.MapFrom(src => src.CH_BANG_GIA_ID))
                .ForMember(o => o.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(o => o.CREATED_BY, mo => mo.MapFrom(src => src.CREATED_BY))
                .ForMember(o => o.CREATE_DATE, mo => mo.MapFrom(src => src.CREATE_DATE));

            // The neighbouring self maps use MemberList.None, which skips the unmapped-member
            // check during configuration validation. This one uses MemberList.Source, so
            // validation reports any CH_BANG_GIA_COT member that no destination member reads from.
            // The copied CH_BANG_GIA_ID keeps the copy linked to the same CH_BANG_GIA as its
            // source.
            Mapper.CreateMap<CH_BANG_GIA_COT, CH_BANG_GIA_COT>(MemberList.Source)
                .ForMember(o => o.CH_BANG_GIA_COT_ID, mo => mo.MapFrom(src => src.CH_BANG_GIA_COT_ID))
                .ForMember(o => o.CH_BANG_GIA_ID, mo => mo.MapFrom(src => src.CH_BANG_GIA_ID))
                .ForMember(o => o.GP_UNITPRICE_ID, mo => mo.MapFrom(src => src.GP_UNITPRICE_ID))
                .ForMember(o => o.CREATED_BY, mo => mo.MapFrom(src => src.CREATED_BY))
                .ForMember(o => o.CREATE_DATE, mo => mo.MapFrom(src => src.CREATE_DATE));

            // Copies a CH_BANG_GIA_HANG_DULIEU row together with both link members,
            // CH_BANG_GIA_COT_ID and CH_BANG_GIA_HANG_MUC_ID. The three CH_ self maps together
            // keep a chain of keys: CH_BANG_GIA, then CH_BANG_GIA_COT rows holding CH_BANG_GIA_ID,
            // then these rows holding CH_BANG_GIA_COT_ID. A copy whose ids are not changed
            // afterwards still points at the original parents.
            Mapper.CreateMap<CH_BANG_GIA_HANG_DULIEU, CH_BANG_GIA_HANG_DULIEU>(MemberList.None)
                .ForMember(o => o.CH_BANG_GIA_HANG_DULIEU_ID, mo => mo.MapFrom(src => src.CH_BANG_GIA_HANG_DULIEU_ID))
                .ForMember(o => o.CH_BANG_GIA_COT_ID, mo => mo.MapFrom(src => src.CH_BANG_GIA_COT_ID))
                .ForMember(o => o.CH_BANG_GIA_HANG_MUC_ID, mo => mo.MapFrom(src => src.CH_BANG_GIA_HANG_MUC_ID))
                .ForMember(o => o.MA_TAI_SAN, mo => mo.MapFrom(src => src.MA_TAI_SAN))
                .ForMember(o => o.TEN_TAI_SAN, mo => mo.MapFrom(src => src.TEN_TAI_SAN))
                .ForMember(o => o.QUYET_DINH_PD, mo => mo.MapFrom(src => src.QUYET_DINH_PD))
                .ForMember(o => o.GIA_QD_PD, mo => mo.MapFrom(src => src.GIA_QD_PD));

            /// <summary>
            /// Map từ tạm thông tin cấu hình bảng giá => bảng giá cấu hình
            /// </summary>
            Mapper.CreateMap<D_DULIEU_BANGGIA_CAUHINH, D_DULIEU_BANGGIA_CAUHINH>(MemberList.None)
                .ForMember(o => o.DULIEU_BANGGIA_CAUHINH_ID, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_CAUHINH_ID))
                .ForMember(o => o.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(o => o.GP_UNITPRICE_ID, mo => mo.MapFrom(src => src.GP_UNITPRICE_ID))
                .ForMember(o => o.GP_UNITPRICE_MUCDO_ID, mo => mo.MapFrom(src => src.GP_UNITPRICE_MUCDO_ID))
                .ForMember(o => o.DVTINH_ID, mo => mo.MapFrom(src => src.DVTINH_ID))
                .ForMember(o => o.DVTINH_ID, mo => mo.MapFrom(src => src.DVTINH_ID))
                .ForMember(o => o.DVTINH_ID, mo => mo.MapFrom(src => src.DVTINH_ID))
                .ForMember(o => o.SO_TAI_SAN, mo => mo.MapFrom(src => src.SO_TAI_SAN))
                .ForMember(o => o.CREATED_BY, mo => mo.MapFrom(src => src.CREATED_BY))
                .ForMember(o => o.CREATED_DATE, mo => mo.MapFrom(src => src.CREATED_DATE));

            // Self map for D_BANGGIA_QUYETDINH_TDG with MemberList.None. Here MA_TINH, MA_HUYEN,
            // MA_XA and TEN_DIA_BAN are read from the object's own members, whereas the earlier
            // map from this type to D_BANGGIA_QUYETDINH reads the same names through C_DIA_BAN. A
            // copy made with this map therefore keeps whatever values the source instance holds,
            // even if they differ from its C_DIA_BAN.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH_TDG, D_BANGGIA_QUYETDINH_TDG>(MemberList.None)
                .ForMember(o => o.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(o => o.MA_TINH, mo => mo.MapFrom(src => src.MA_TINH))
                .ForMember(o => o.MA_HUYEN, mo => mo.MapFrom(src => src.MA_HUYEN))
                .ForMember(o => o.MA_XA, mo => mo.MapFrom(src => src.MA_XA))
                .ForMember(o => o.UPDATED_BY, mo => mo.MapFrom(src => src.UPDATED_BY))
                .ForMember(o => o.USER_NAME, mo => mo.MapFrom(src => src.USER_NAME))
                .ForMember(o => o.TEN_DOANH_NGHIEP, mo => mo.MapFrom(src => src.TEN_DOANH_NGHIEP))
                .ForMember(o => o.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(o => o.NGAY_GUI, mo => mo.MapFrom(src => src.NGAY_GUI))
                .ForMember(o => o.NGAY_DUYET, mo => mo.MapFrom(src => src.NGAY_DUYET))
                .ForMember(o => o.TEN_DIA_BAN, mo => mo.MapFrom(src => src.TEN_DIA_BAN))
                .ForMember(o => o.QUY, mo => mo.MapFrom(src => src.QUY))
                .ForMember(o => o.NAM, mo => mo.MapFrom(src => src.NAM));

            #endregion
        }
    }
}
