/*
 * Registers AutoMapper maps between the D_BANGGIA_QUYETDINH entity family and its DTOs, going both
 * ways in a few cases. It also covers appraisal rows, attached files, history rows and the
 * configurable price-table column, row and cell types. Everything is set up in one static method
 * through AutoMapper's static Mapper. Most maps copy same-named members by convention, and
 * ForMember entries cover renamed members, values read through navigation properties and null
 * defaults. The two file maps also use an AfterMap step to turn the stored bytes into a string.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public partial class BangGiaQuyetDinhMapping
    {
        /// <summary>
        /// Adds every map to AutoMapper's static Mapper, so it has to run before any Mapper.Map
        /// call that uses these type pairs. It returns nothing; each CreateMap call's only effect
        /// is the configuration it registers.
        /// </summary>
        public static void BangGiaConfig()
        {
            // Flattens navigation properties into the list DTO. The region codes come from
            // C_DIA_BAN, the creator's FullName and UserName from ASPNETUSER, and the referenced
            // decision number from D_BANGGIA_QUYETDINH2. isCapNhat and IS_CAPNHAT_HESO both take
            // IS_CAPNHAT_HESO, and TEN_DON_VI and Ten_Don_Vi_TD both take C_DON_VI.TEN_DON_VI. The
            // four TDG/TTMS members apply Take(1) before Max, so each one reads the single first
            // child in enumeration order, not the largest over all children. For example, children
            // with times T1 then T2 give T1. A null TRANG_THAI_TRUYEN_NHAN is mapped as 0.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO>().ForMember(des => des.Id, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.C_DIA_BAN.MA_XA))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.FullName))
                .ForMember(des => des.TAIKHOAN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(des => des.TEN_QUYETDINH_TTBS, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH2.SO_QUYET_DINH))
                .ForMember(des => des.isCapNhat, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO))
                .ForMember(des => des.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO))
                .ForMember(des => des.TEN_DOANH_NGHIEP, mo => mo.MapFrom(src => src.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.QUY, mo => mo.MapFrom(src => src.QUY))
                .ForMember(des => des.NAM, mo => mo.MapFrom(src => src.NAM))
                .ForMember(des => des.NGAY_GUI, mo => mo.MapFrom(src => src.NGAY_GUI))
                .ForMember(des => des.NGAY_DUYET, mo => mo.MapFrom(src => src.NGAY_DUYET))
                .ForMember(des => des.LOAI_TAI_SAN_ID, mo => mo.MapFrom(src=> src.LOAI_TAI_SAN_ID))
                .ForMember(des => des.TenLoaiDichVu, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI))
                .ForMember(des => des.TenPhanLoaiGia, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.C_PHAN_LOAI_GIA.TEN_PHAN_LOAI_GIA))
                .ForMember(des => des.TEN_DIA_BAN, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN))
                .ForMember(des => des.TEN_DON_VI, mo => mo.MapFrom(src => src.C_DON_VI.TEN_DON_VI))
                .ForMember(des => des.Ten_Don_Vi_TD, mo => mo.MapFrom(src => src.C_DON_VI.TEN_DON_VI))
                .ForMember(des => des.THOI_DIEM_THAM_DINH, mo=> mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.Take(1).Max(t => t.THOIDIEM_THAMDINH)))
                .ForMember(des => des.SO_VAN_BAN_TDG, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.Take(1).Max(t => t.SO_VAN_BAN_TDG)))
                .ForMember(des => des.TRANG_THAI_TDG, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.Take(1).Max(t => t.TRANG_THAI)))
                .ForMember(des => des.TRANG_THAI_KQDT, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TTMS.Take(1).Max(t => t.TRANG_THAI)))
                .ForMember(des => des.TRANG_THAI_TRUYEN_NHAN, mo => mo.MapFrom(src => src.TRANG_THAI_TRUYEN_NHAN != null? src.TRANG_THAI_TRUYEN_NHAN: (int?)0));

            // A lightweight projection for decision pickers. The key and SO_QUYET_DINH become id
            // and text. The region, unit, field and service type are carried along so the caller
            // can filter, and DON_VI_ID is cast to int on the way.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.SO_QUYET_DINH))
                .ForMember(des => des.MA_DIA_BAN, mo => mo.MapFrom(src => src.MA_DIA_BAN))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => (int)src.DON_VI_ID))
                .ForMember(des => des.MA_LINHVUC_CHUYENNGANH, mo => mo.MapFrom(src => src.MA_LINHVUC_CHUYENNGANH))
                .ForMember(des => des.LOAI_DICH_VU, mo => mo.MapFrom(src => src.LOAI_DICH_VU));

            // Maps the edited DTO back onto the entity. TrangThaiCongKhai is named explicitly
            // because its name does not match TRANG_THAI_CONG_KHAI by convention. The other entity
            // members are filled by same-name matching.
            Mapper.CreateMap<BangGiaQuyetDinhDTO, D_BANGGIA_QUYETDINH>()
                 .ForMember(des => des.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.isCapNhat))
                .ForMember(des => des.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO))
                .ForMember(des => des.TRANG_THAI_CONG_KHAI, mo=> mo.MapFrom(src => src.TrangThaiCongKhai));

            // One map for each detail type of the generic form DTO. Only the DichVuCongIch,
            // NhomDatBangGia and GiaRung variants bind TrangThaiCongKhai explicitly. The remaining
            // variants fill only the members whose names match.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<DichVuCongIchDTO>>()
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI));
            // Convention-only map; no member here is renamed or computed.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<NuocSachSinhHoatDTO>>();
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO>>();
            // Convention-only, like the neighbouring form variants.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<KeKhaiGiaHHDVDTO>>();
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<TaiSanVoHinhDTO>>();
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<KhungThueDatMatNuocDTO>>();
            // The BangGiaDuLieuDTO variant of the form DTO, filled by name matching.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<BangGiaDuLieuDTO>>();
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<NhomDatBangGiaDTO>>()
                .ForMember(des=> des.TrangThaiCongKhai, mo=> mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI));
            // Convention-only form variant.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<HHDVQDPLDTO>>();
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<HHDVCTQLGDTO>>();
            // Binds TrangThaiCongKhai explicitly, like the DichVuCongIch and NhomDatBangGia
            // variants.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<GiaRungDTO>>()
                .ForMember(des=> des.TrangThaiCongKhai, mo=> mo.MapFrom(src=> src.TRANG_THAI_CONG_KHAI));

            // The only map to the KGD form DTO. It is filled by name matching alone.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhKGDFromDTO<PhanLoaiDatDTO>>();


            // The ThamDinhGiaDTO form DTO can be filled from three sources: the TTMS row, the
            // parent decision and the TDG row. Each source sets the members whose names it shares.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH_TTMS, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO>>();

            // Among the three sources of this form DTO, only the map from the parent decision
            // names IS_DON_VI_NHAP explicitly.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO>>().ForMember(des => des.IS_DON_VI_NHAP, mo => mo.MapFrom(src => src.IS_DON_VI_NHAP));
            Mapper.CreateMap<D_BANGGIA_QUYETDINH_TDG, BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO>>();
            // The reverse map writes the form back into a TDG entity by name matching only.
            Mapper.CreateMap<BangGiaQuyetDinhTDGFormDTO<ThamDinhGiaDTO>, D_BANGGIA_QUYETDINH_TDG>();

            // Builds one appraisal lookup row for each asset line. Region codes, MA_DIA_BAN, the
            // field and the decision status come from the owning D_BANGGIA_QUYETDINH. The
            // appraisal time and status come from the linked TDG row, and the appraising
            // enterprise is reached through that TDG row's own parent decision. DON_VI_ID and
            // DONVI_YEUCAU both hold the decision's DON_VI_ID. DON_VI_TD and MUC_DICH_TD test the
            // TDG link for null and become null when it is missing.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDG_TAISAN, ThamDinhGiaTraCuuDTO>()
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.DOANHNGHIEP_THAMDINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.D_BANGGIA_QUYETDINH.C_DOANH_NGHIEP.ID))
                .ForMember(des => des.MA_DIA_BAN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_DIA_BAN))
                .ForMember(des => des.THOIDIEM_THAMDINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.THOIDIEM_THAMDINH))
                .ForMember(des => des.MA_LINHVUC_CHUYENNGANH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_LINHVUC_CHUYENNGANH))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(des => des.TRANG_THAI_TD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.TRANG_THAI))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.TEN_TAI_SAN, mo => mo.MapFrom(src => src.TEN_TAI_SAN))
                .ForMember(des => des.DACDIEM_KTKT, mo => mo.MapFrom(src => src.DACDIEM_KTKT))
                .ForMember(des => des.XUAT_XU, mo => mo.MapFrom(src => src.XUAT_XU))
                .ForMember(des => des.DON_VI_TINH, mo => mo.MapFrom(src => src.DON_VI_TINH))
                .ForMember(des => des.SO_LUONG, mo => mo.MapFrom(src => src.SO_LUONG))
                .ForMember(des => des.DON_GIA, mo => mo.MapFrom(src => src.DON_GIA))
                .ForMember(des => des.DON_GIA_TD, mo => mo.MapFrom(src => src.DON_GIA_TD))
                .ForMember(des => des.THANH_TIEN, mo => mo.MapFrom(src => src.THANH_TIEN))
                .ForMember(des => des.THANH_TIEN_TD, mo => mo.MapFrom(src => src.THANH_TIEN_TD))
                .ForMember(des => des.DONVI_YEUCAU, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.DON_VI_TD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG != null? src.D_BANGGIA_QUYETDINH_TDG.DON_VI_TD_ID : null))
                .ForMember(des => des.MUC_DICH_TD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG != null ? src.D_BANGGIA_QUYETDINH_TDG.MUC_DICH_TDG : null));


            // The same lookup row, built from NDBDS data lines. It has the same decision and TDG
            // sources as the asset map and adds address columns. TEN_QUAN_HUYEN comes from the
            // line's own C_DIA_BAN and TEN_XA_PHUONG from C_DIA_BAN2, not from the decision's
            // region. The null-guarded DON_VI_TD and MUC_DICH_TD work as in the asset map.
            Mapper.CreateMap<D_DULIEU_BANGGIA_TDG_NDBDS, ThamDinhGiaTraCuuDTO>()
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.DOANHNGHIEP_THAMDINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.D_BANGGIA_QUYETDINH.C_DOANH_NGHIEP.ID))
                .ForMember(des => des.MA_DIA_BAN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_DIA_BAN))
                .ForMember(des => des.THOIDIEM_THAMDINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.THOIDIEM_THAMDINH))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(des => des.TRANG_THAI_TD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_TDG.TRANG_THAI))
                .ForMember(des=> des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des=> des.TEN_TAI_SAN, mo => mo.MapFrom(src=> src.TEN_TAI_SAN))
                .ForMember(des=> des.DIA_CHI, mo => mo.MapFrom(src=> src.DIA_CHI))
                .ForMember(des=> des.XA_PHUONG, mo => mo.MapFrom(src=> src.XA_PHUONG))
                .ForMember(des=> des.QUAN_HUYEN, mo => mo.MapFrom(src=> src.QUAN_HUYEN))
                .ForMember(des=> des.SO_LUONG, mo => mo.MapFrom(src=> src.SO_LUONG))
                .ForMember(des => des.DON_GIA, mo => mo.MapFrom(src => src.DON_GIA))
                .ForMember(des => des.MA_LINHVUC_CHUYENNGANH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_LINHVUC_CHUYENNGANH))
                .ForMember(des => des.TEN_QUAN_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN))
                .ForMember(des => des.TEN_XA_PHUONG, mo => mo.MapFrom(src => src.C_DIA_BAN2.TEN_DIA_BAN))
                .ForMember(des => des.DONVI_YEUCAU, mo => mo.MapFrom(src=> src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des=> des.DON_VI_TD, mo => mo.MapFrom(src=> src.D_BANGGIA_QUYETDINH_TDG != null? src.D_BANGGIA_QUYETDINH_TDG.DON_VI_TD_ID: null))
                .ForMember(des=> des.MUC_DICH_TD, mo => mo.MapFrom(src=> src.D_BANGGIA_QUYETDINH_TDG != null? src.D_BANGGIA_QUYETDINH_TDG.MUC_DICH_TDG : null));


            // The map is passed through Helpers.IgnoreAll before being configured further, and
            // values are set only by the ForMember entries listed here and the AfterMap step. A
            // null TEN_FILE becomes an empty string, so consumers always get a string.
            Helpers.IgnoreAll<D_BANGGIA_FILE, FileDTO>(Mapper.CreateMap<D_BANGGIA_FILE, FileDTO>())
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.TEN_FILE, mo => mo.MapFrom(src => src.TEN_FILE == null? "" : src.TEN_FILE))
                .ForMember(des => des.BANGGIA_QUYETDINH_TDG_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_TDG_ID))
                .ForMember(des => des.BANGGIA_QUYETDINH_TTMS_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_TTMS_ID))
                .AfterMap((src, des) =>
                {
                    // Runs after the member mapping. An empty byte array gives an empty string.
                    // Any other content is decoded as ASCII, so bytes 0x41 0x42 give "AB", and any
                    // byte above 0x7F becomes '?'. DATA_FILE must not be null, because Length is
                    // read directly.
                    des.DATA_FILE = src.DATA_FILE.Length == 0? "": Encoding.ASCII.GetString(src.DATA_FILE);
                });

            // Select2-style item built only from the decision key and SO_QUYET_DINH.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, Select2ItemData>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.SO_QUYET_DINH));

            // The history row shows the updating account's UserName, whereas the creator name in
            // the list map uses FullName.
            Mapper.CreateMap<HI_BANGGIA_QUYETDINH, LichSuQuyetDinhDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.HI_BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.TEN_NGUOI_CAP_NHAT, mo => mo.MapFrom(src => src.ASPNETUSER.UserName));


            // Reuses FileDTO for BC_FILE rows. BC_TINHHINH_GCTT_ID is cast to int and placed in
            // BANGGIA_QUYETDINH_ID, and BC_FILE_ID goes into BC_ID. The empty-name default and the
            // byte decoding match the D_BANGGIA_FILE map.
            Helpers.IgnoreAll<BC_FILE, FileDTO>(Mapper.CreateMap<BC_FILE, FileDTO>())
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => (int)src.BC_TINHHINH_GCTT_ID))
                .ForMember(des => des.TEN_FILE, mo => mo.MapFrom(src => src.TEN_FILE == null? "" : src.TEN_FILE))
                .ForMember(des=> des.BC_ID, mo=> mo.MapFrom(src=> src.BC_FILE_ID))
                .ForMember(des=> des.IS_IMPORT, mo=> mo.MapFrom(src=> src.IS_IMPORT))
                .AfterMap((src, des) =>
                {
                    // Same decoding rule as the D_BANGGIA_FILE map: empty gives "", otherwise
                    // ASCII with '?' for non-ASCII bytes, and DATA_FILE must be non-null.
                    des.DATA_FILE = src.DATA_FILE.Length == 0? "" : Encoding.ASCII.GetString(src.DATA_FILE);
                });

            // The table header takes the unit name from C_DON_VI_TINH, the province and district
            // names from C_DIA_BAN1 and C_DIA_BAN2, and LA_KHUNG_GIA from its input form
            // CH_FORM_NHAP.
            Mapper.CreateMap<CH_BANG_GIA, BangGiaDuLieuDTO>()
              .ForMember(des => des.TenDonViTinh, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
              .ForMember(des => des.TEN_TINH, mo => mo.MapFrom(src => src.C_DIA_BAN1.TEN_DIA_BAN))
              .ForMember(des => des.TEN_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN2.TEN_DIA_BAN))
              .ForMember(des => des.LA_KHUNG_GIA, mo => mo.MapFrom(src => src.CH_FORM_NHAP.LA_KHUNG_GIA));

            // Each table column draws its name, value type and parent column from the shared
            // CH_COT definition, while the key comes from the table-column link row.
            Mapper.CreateMap<CH_BANG_GIA_COT, BangGiaCotDTO>()
                .ForMember(des => des.BANG_GIA_COT_ID, mo => mo.MapFrom(src => src.CH_BANG_GIA_COT_ID))
                .ForMember(des => des.TEN_COT, mo => mo.MapFrom(src => src.CH_COT.TEN_COT))
                .ForMember(des => des.KIEU_GIA_TRI, mo => mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI))
                .ForMember(des => des.COT_CHA_ID, mo => mo.MapFrom(src => src.CH_COT.COT_CHA_ID));

            // Rows are copied by name matching only.
            Mapper.CreateMap<CH_BANG_GIA_HANG, BangGiaHangDTO>();

            // A cell takes its type, position and parent column from CH_COT and LA_CHA from its
            // row. LA_COT_GIA_TRI is 0 only when KIEU_GIA_TRI equals "label" exactly, which is a
            // case-sensitive check. Any other value, null included, gives 1, so "Label" counts as
            // a value column.
            Mapper.CreateMap<CH_BANG_GIA_HANG_DULIEU, BangGiaDuLieuHang>()
               .ForMember(des => des.KIEU_GIA_TRI, mo => mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI))
               .ForMember(des => des.VI_TRI, mo => mo.MapFrom(src => src.CH_COT.VI_TRI))
               .ForMember(des => des.LA_CHA, mo => mo.MapFrom(src => src.CH_BANG_GIA_HANG.LA_CHA))
               .ForMember(des => des.COT_CHA_ID, mo => mo.MapFrom(src => src.CH_COT.COT_CHA_ID))
               .ForMember(des => des.LA_COT_GIA_TRI, mo => mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI == "label" ? 0 : 1))
               .ForMember(des=> des.COMPONENT_NAME, mo => mo.MapFrom(src => src.CH_COT.COMPONENT_NAME));

            // Cell DTOs of CauHinhBangGiaQuyetDinhService.TableCells: values to apply onto a cell, a cell
            // written back to its table, and a cell shown in a row; BANGGIA_HANG_ID is the row.
            Mapper.CreateMap<BangGiaQuyetDinhDto, BangGiaDuLieuDTO>();
            // On the way back to the table cell, the row key BANGGIA_HANG_ID is stored in
            // CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA_ID.
            Mapper.CreateMap<BangGiaDuLieuDTO, CH_BANG_GIA_HANG_DULIEU>()
               .ForMember(des => des.CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA_ID, mo => mo.MapFrom(src => src.BANGGIA_HANG_ID));
            // For display, the same row key goes into BANG_GIA_HANG_ID.
            Mapper.CreateMap<BangGiaDuLieuDTO, BangGiaDuLieuHang>()
               .ForMember(des => des.BANG_GIA_HANG_ID, mo => mo.MapFrom(src => src.BANGGIA_HANG_ID));

            // Display cell built from a configured-table data row, mapped through
            // Helpers.IgnoreAll. The column metadata and the 0/1 LA_COT_GIA_TRI rule follow the
            // CH_BANG_GIA_HANG_DULIEU map above. TEN_DV_KV_HC is read from TEN_KV_DV_HC, and the
            // current value, old value and HE_SO are copied side by side so the row can show both
            // values.
            Helpers.IgnoreAll<D_DULIEU_BANGGIA_CAUHINH, BangGiaDuLieuHang>(Mapper.CreateMap<D_DULIEU_BANGGIA_CAUHINH, BangGiaDuLieuHang>())
              .ForMember(des => des.BANG_GIA_HANG_ID, mo => mo.MapFrom(src => src.BANG_GIA_HANG_ID))
              .ForMember(des => des.HANG_DULIEU_ID, mo => mo.MapFrom(src => src.HANG_DULIEU_ID))
              .ForMember(des => des.LA_COT_GIA_TRI, mo => mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI == "label" ? 0 : 1))
              .ForMember(des => des.COT_ID, mo => mo.MapFrom(src => src.COT_ID))
              .ForMember(des => des.COT_CHA_ID, mo => mo.MapFrom(src => src.CH_COT.COT_CHA_ID))
              .ForMember(des => des.TEN_DV_KV_HC, mo => mo.MapFrom(src => src.TEN_KV_DV_HC))
              .ForMember(des => des.GIA_TRI, mo => mo.MapFrom(src => src.GIA_TRI))
              .ForMember(des => des.GIA_TRI_OLD, mo => mo.MapFrom(src => src.GIA_TRI_OLD))
              .ForMember(des => des.HE_SO, mo => mo.MapFrom(src => src.HE_SO))
              .ForMember(des => des.KIEU_GIA_TRI, mo => mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI))
              .ForMember(des => des.VI_TRI, mo => mo.MapFrom(src => src.CH_COT.VI_TRI))
              .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
              .ForMember(des => des.LA_CHA, mo => mo.MapFrom(src => src.CH_BANG_GIA_HANG.LA_CHA))
              .ForMember(des => des.COMPONENT_NAME, mo => mo.MapFrom(src => src.CH_COT.COMPONENT_NAME))
              .ForMember(des => des.CH_BANG_GIA_ID, mo => mo.MapFrom(src=> src.CH_BANG_GIA_ID));

            // Flat TDG DTO with every member listed explicitly. The TDG key fills both
            // BANGGIA_QUYETDINH_TDG_ID and ID, so either name can be used as the row identifier.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH_TDG, BangGiaQuyetDinhTDGDTO>()
                .ForMember(des => des.BANGGIA_QUYETDINH_TDG_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_TDG_ID))
                .ForMember(des => des.ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_TDG_ID))
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.LOAI_TAI_SAN_ID, mo => mo.MapFrom(src => src.LOAI_TAI_SAN_ID))
                .ForMember(des => des.THOIDIEM_THAMDINH, mo => mo.MapFrom(src => src.THOIDIEM_THAMDINH))
                .ForMember(des => des.MUC_DICH_TDG, mo => mo.MapFrom(src => src.MUC_DICH_TDG))
                .ForMember(des => des.THOI_HAN_TDG, mo => mo.MapFrom(src => src.THOI_HAN_TDG))
                .ForMember(des => des.SO_VAN_BAN_TDG, mo => mo.MapFrom(src => src.SO_VAN_BAN_TDG))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.DON_VI_TD_ID, mo => mo.MapFrom(src => src.DON_VI_TD_ID))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
        }
    }
}
