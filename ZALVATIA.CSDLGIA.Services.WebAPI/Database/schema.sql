-- Tables of the code-first model of CSDLGIA2Entities (CodeFirstModel), for SQLite, written by
-- scripts/schema.sh. The start script builds a fresh database from this file and seed.sql.
CREATE TABLE "ASPNETROLE" (
  "Id" integer PRIMARY KEY AUTOINCREMENT,
  "Description" nvarchar,
  "CreatedUserId" int,
  "CreatedDate" datetime,
  "LastUpdatedUserId" int,
  "LastUpdatedDate" datetime,
  "DeletedUserId" int,
  "DeletedDate" datetime,
  "Name" nvarchar,
  "FullName" nvarchar,
  "ROWGUID" uniqueidentifier,
  "RoleCode" nvarchar,
  "CreatedByUsername" nvarchar,
  "TRANG_THAI" int
);
CREATE TABLE "ASPNETUSER" (
  "Id" integer PRIMARY KEY AUTOINCREMENT,
  "Hometown" nvarchar,
  "FullName" nvarchar,
  "DateOfBirth" datetime,
  "DeletedUserId" int,
  "DeletedDate" datetime,
  "CreatedDate" datetime,
  "LastUpdatedUserId" int,
  "LastUpdatedDate" datetime,
  "Email" nvarchar,
  "EmailConfirmed" bit,
  "PasswordHash" nvarchar,
  "SecurityStamp" nvarchar,
  "PhoneNumber" nvarchar,
  "PhoneNumberConfirmed" bit,
  "TwoFactorEnabled" bit,
  "LockoutEndDateUtc" datetime,
  "LockoutEnabled" bit,
  "AccessFailedCount" int,
  "UserName" nvarchar,
  "DON_VI_ID" int,
  "DON_VI_DANG_NHAP_LAN_CUOI" int,
  "AVATAR" nvarchar,
  "OLD_PWD" nvarchar,
  "LowerUserName" nvarchar,
  "TRANG_THAI" int,
  "ROWGUID" uniqueidentifier NOT NULL,
  "CanBoId" int,
  "NguoiTao" nvarchar,
  "ChucDanh" nvarchar,
  "DoanhNghiepId" int,
  "KeyChangeCode" uniqueidentifier,
  "KeyActiveCode" uniqueidentifier,
  "LoaiTaiKhoan" int,
  "ApprovedDate" datetime
);
CREATE TABLE "ASPNETUSERASPNETROLE" (
  "ASPNETUSER_Id" int NOT NULL,
  "ASPNETROLE_Id" int NOT NULL,
  PRIMARY KEY ("ASPNETUSER_Id", "ASPNETROLE_Id")
);
CREATE TABLE "AUDITLOG" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "ENTITYNAME" nvarchar,
  "FIELDNAME" nvarchar,
  "LOGTYPE" int NOT NULL,
  "ENTITYVALUE" nvarchar,
  "ENTITYTEXT" nvarchar,
  "FROMVALUE" nvarchar,
  "TOVALUE" nvarchar,
  "LOGDATE" datetime NOT NULL,
  "LOGBYUSERID" int NOT NULL,
  "ORIGIN" nvarchar,
  "GROUPNAME" nvarchar,
  "ROWGUID" uniqueidentifier NOT NULL
);
CREATE TABLE "BC_BANG_GIA_HANG_HOA" (
  "BC_BANG_GIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BC_TINHHINH_GCTT_ID" int,
  "GIA_KY_TRUOC" decimal,
  "GIA_KY_SAU" decimal,
  "MUC_TANG" decimal NOT NULL,
  "TY_LE_TANG" decimal,
  "NGUON_THONG_TIN" int,
  "BC_HANG_HOA_ID" int,
  "BC_LOAI_HANG_HOA_ID" int,
  "DD_KINHTE_QUYCACH" nvarchar,
  "DON_VI_TINH_ID" int,
  "LOAI_GIA_ID" int,
  "GHI_CHU" nvarchar,
  "DON_VI_TINH" nvarchar
);
CREATE TABLE "BC_CSDLQG_MOPHONG" (
  "Id" integer PRIMARY KEY AUTOINCREMENT,
  "Thang" int,
  "Nam" int,
  "Ma_Tinh" nvarchar,
  "DATA_FILE" blob
);
CREATE TABLE "BC_FILE" (
  "BC_FILE_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BC_TINHHINH_GCTT_ID" int,
  "TEN_FILE" nvarchar,
  "DATA_FILE" blob,
  "IS_IMPORT" int,
  "FILE_TMP_ID" int,
  "BC_QUYETDINH_TMP_ID" int,
  "FILE_NAME" nvarchar,
  "FILE_SIZE" integer
);
CREATE TABLE "BC_HANG_HOA" (
  "BC_HANG_HOA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BC_MA_HANG_HOA" nvarchar,
  "BC_TEN_HANG_HOA" nvarchar,
  "BC_LOAI_HANG_HOA_ID" int,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int,
  "STT" nvarchar,
  "DON_VI_TINH_ID" int,
  "DD_KINHTE_QUYCACH" nvarchar,
  "CAP" int,
  "GHI_CHU" nvarchar,
  "DON_VI_TINH" nvarchar,
  "MA_TINH" nvarchar
);
CREATE TABLE "BC_LOAI_HANG_HOA" (
  "BC_LOAI_HANG_HOA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BC_TEN_HANG_HOA" nvarchar,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int,
  "BC_MA_LOAI_HANG_HOA" nvarchar,
  "STT" nvarchar,
  "CAP" int,
  "MA_TINH" nvarchar
);
CREATE TABLE "BC_TINHHINH_GIACA_TT" (
  "BC_TINHHINH_GCTT_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_BAO_CAO" nvarchar,
  "KY_HIEU_TEP" nvarchar,
  "DON_VI_ID" int,
  "MA_LINHVUC_CHUYENNGANH" nvarchar,
  "HIEU_LUC_TU" datetime,
  "HIEU_LUC_DEN" datetime,
  "TRANG_THAI" int,
  "NAM" int,
  "BANG_GIA_THANG" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime,
  "NGUOI_GUI" int,
  "NGAY_GUI" datetime,
  "HINH_THUC_TAO" int,
  "TRANG_THAI_TRUYEN_NHAN" int
);
CREATE TABLE "C_BAC_HANG" (
  "BAC_HANG_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_BAC_HANG" nvarchar,
  "TEN_BAC_HANG" nvarchar,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int
);
CREATE TABLE "C_CAN_BO" (
  "Id" integer PRIMARY KEY AUTOINCREMENT,
  "MaCanBo" nvarchar,
  "DonViId" int NOT NULL,
  "HoTen" nvarchar,
  "NgaySinh" datetime,
  "GioiTinh" nvarchar,
  "DanToc" nvarchar,
  "TrinhDoVanHoa" nvarchar,
  "TrinhDoChuyenMon" nvarchar,
  "ChucDanhId" int,
  "HeSoLuong" decimal,
  "UserId" int,
  "LaThuTruongDonVi" bit,
  "TenChucDanh" nvarchar,
  "CapBac" int,
  "Email" nvarchar
);
CREATE TABLE "C_CAP_CONG_TRINH" (
  "CAP_CONG_TRINH_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_CAP_CONG_TRINH" nvarchar,
  "TEN_CAP_CONG_TRINH" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime,
  "MO_TA" nvarchar
);
CREATE TABLE "C_CAP_HOC" (
  "CAP_HOC_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_CAP_HOC" nvarchar,
  "TRANG_THAI" bit
);
CREATE TABLE "C_CAUHINH_DANHMUC" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DICHVU_ID" nvarchar,
  "MA_DIA_BAN" nvarchar,
  "NGAY_BATDAU" datetime,
  "NGAY_KETTHUC" datetime,
  "TEN_CAUHINH" nvarchar,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "C_CAUHINH_LOAIDAT" (
  "CAUHINH_LOAIDAT_ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DAT_ID" int,
  "LOAI_KHUNG_GIA" nvarchar,
  "LOAI_DICH_VU" nvarchar
);
CREATE TABLE "C_CU_LY" (
  "CU_LY_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_CU_LY" nvarchar,
  "TEN_CU_LY" nvarchar,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int
);
CREATE TABLE "C_DANHMUC" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DICHVU_ID" nvarchar,
  "MA_DANHMUC" nvarchar,
  "TEN_DANHMUC" nvarchar,
  "STT" int,
  "URL" nvarchar,
  "COMPONENT_NAME" nvarchar,
  "COMPONENT_ONLY" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime,
  "TRANG_THAI" int
);
CREATE TABLE "C_DIA_BAN" (
  "MA_DIA_BAN" nvarchar NOT NULL PRIMARY KEY,
  "TEN_DIA_BAN" nvarchar,
  "MA_DIA_BAN_CHA" nvarchar,
  "CAP" decimal,
  "MA_PHAN_CAP" nvarchar,
  "MA_TINH" nvarchar,
  "MA_HUYEN" nvarchar,
  "MA_XA" nvarchar,
  "AP_DUNG_TU_NGAY" datetime,
  "AP_DUNG_DEN_NGAY" datetime,
  "RECORD_STATUS" bit NOT NULL,
  "CH_BANG_GIA_ID" int
);
CREATE TABLE "C_DICHVU_CONGICH" (
  "DICHVU_CONGICH_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_DICH_VU" nvarchar,
  "MA_DICH_VU" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_DICHVU_KHAMCHUABENH" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_DVKCB" nvarchar,
  "TEN_DVKCB" nvarchar,
  "TRANGTHAI" int,
  "MO_TA" nvarchar,
  "LOAI_DVKCB" int,
  "NGAYTAO" datetime,
  "NGUOI_TAO" int
);
CREATE TABLE "C_DINHMUC_SUDUNG" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_DINHMUC" nvarchar,
  "TRANGTHAI" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime,
  "MA_DINHMUC" nvarchar,
  "MO_TA" nvarchar
);
CREATE TABLE "C_DOANH_NGHIEP" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_SO_THUE" nvarchar,
  "TEN_DOANH_NGHIEP" nvarchar,
  "TRANG_THAI_HOAT_DONG" bit,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int,
  "DIA_CHI" nvarchar,
  "DIEN_THOAI" nvarchar,
  "EMAIL" nvarchar,
  "TEN_FILE" nvarchar,
  "DATA_FILE" blob
);
CREATE TABLE "C_DOANHNGHIEP_BDS" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_DIA_BAN" nvarchar,
  "TEN_DOANHNGHIEP" nvarchar,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "C_DOITUONG_SUDUNG" (
  "DOITUONG_SUDUNG_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_DOI_TUONG" nvarchar,
  "MA_DOI_TUONG" nvarchar,
  "TRANG_THAI" int,
  "MO_TA" nvarchar,
  "NGAY_TAO" datetime,
  "NGUOI_TAO_ID" int
);
CREATE TABLE "C_DON_VI" (
  "DON_VI_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_DON_VI" nvarchar,
  "TEN_DON_VI" nvarchar,
  "DON_VI_CHA_ID" int,
  "MA_DON_VI_CHA" nvarchar,
  "MA_PHAN_CAP" nvarchar,
  "DIA_CHI" nvarchar,
  "CAP" int,
  "AP_DUNG_TU" datetime,
  "AP_DUNG_DEN" datetime,
  "MA_DIA_BAN" nvarchar,
  "LA_QUAN_LY" bit
);
CREATE TABLE "C_DON_VI_TINH" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DICHVU_ID" nvarchar,
  "MA_DONVI_TINH" nvarchar,
  "TEN_DON_VI_TINH" nvarchar,
  "GHICHU" nvarchar,
  "TRANGTHAI" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "C_DONVI_CONGTAC" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_DONVI" nvarchar,
  "TEN_DONVI" nvarchar,
  "NGAYTAO" datetime,
  "NGUOITAO_ID" int,
  "TRANGTHAI" int,
  "STT" int,
  "DONVI_ID" int,
  "GHICHU" nvarchar,
  "MA_TINH" nvarchar,
  "MA_HUYEN" nvarchar,
  "MA_XA" nvarchar
);
CREATE TABLE "C_DONVI_HANHCHINH" (
  "DONVI_HANHCHINH_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_DONVI_HANHCHINH" nvarchar,
  "MA_DONVI_HANHCHINH" nvarchar
);
CREATE TABLE "C_DONVI_YEUCAU_THAMDINH" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_DON_VI" nvarchar,
  "MA_DON_VI" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_FILE" (
  "FILE_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_FILE" nvarchar,
  "DATA_FILE" blob,
  "HSVB_ID" int,
  "HSVB_QLNN_ID" int,
  "TL_HDSD_ID" int,
  "BANGGIA_GDTT_ID" int,
  "BANGGIA_GDBDS_ID" int
);
CREATE TABLE "C_GIA_DAT" (
  "GIA_DAT_ID" integer PRIMARY KEY AUTOINCREMENT,
  "NHOM_DAT_ID" int,
  "MA_GIA_DAT" nvarchar,
  "TEN_GIA_DAT" nvarchar,
  "MO_TA" nvarchar,
  "STT" int,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_HANG_HOA_DK_KK" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_HANG_HOA" nvarchar,
  "TEN_HANG_HOA" nvarchar,
  "MA_LOAI_HANG_HOA" nvarchar,
  "DON_VI_TINH_ID" int,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_HANG_HOA_NN_DG" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_HANG_HOA" nvarchar,
  "TEN_HANG_HOA" nvarchar,
  "MA_PHAN_LOAI_GIA" nvarchar,
  "DON_VI_TINH_ID" int,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_HINHTHUC_DAUTHAU" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_HINH_THUC" nvarchar,
  "TEN_HINH_THUC" nvarchar,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_KHUVUC_HANHCHINH" (
  "KHUVUC_HANHCHINH_ID" integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE "C_KIEU_LOAI" (
  "KIEU_LOAI_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_KIEU_LOAI" nvarchar,
  "TEN_KIEU_LOAI" nvarchar,
  "MO_TA" nvarchar,
  "NHAN_HIEU_ID" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_KIEULOAIXE_PHI" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_KIEULOAIXE" nvarchar,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "C_LICHSU" (
  "HI_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_GDTT_ID" int,
  "BANGGIA_GDBDS_ID" int,
  "NOI_DUNG" nvarchar,
  "NGUOI_CAP_NHAT" int,
  "NGAY_CAP_NHAT" datetime
);
CREATE TABLE "C_LINH_VUC" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_LINH_VUC" nvarchar,
  "TEN_LINH_VUC" nvarchar,
  "MOTA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_LINHVUC_CHUYENNGANH" (
  "MA_LINH_VUC" nvarchar NOT NULL PRIMARY KEY,
  "TEN_LINH_VUC" nvarchar,
  "TRANG_THAI" int
);
CREATE TABLE "C_LINHVUC_CTKC" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA" nvarchar,
  "TEN_LINHVUC" nvarchar,
  "TRANG_THAI" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "C_LOAI_BAT_DONG_SAN" (
  "LOAI_BAT_DONG_SAN_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_LOAI" nvarchar,
  "TEN_LOAI_BAT_DONG_SAN" nvarchar,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_LOAI_CHITIEU" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DICHVU_ID" nvarchar,
  "NHOM_CHITIEU_ID" int,
  "LOAI_CHITIEU_ID_CHA" int,
  "MA_LOAI_CHITIEU" nvarchar,
  "TEN_LOAI_CHITIEU" nvarchar,
  "GHICHU" nvarchar,
  "STT" int,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "C_LOAI_CONG_TRINH" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_CONG_TRINH" nvarchar,
  "TEN_CONG_TRINH" nvarchar,
  "MOTA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_LOAI_DICHVU" (
  "ID" nvarchar NOT NULL PRIMARY KEY,
  "TEN_LOAI_DICHVU" nvarchar,
  "STT" int,
  "THEO_CAU_HINH" bit,
  "MA_PHAN_LOAI_GIA" nvarchar,
  "TRANG_THAI" bit,
  "TRANG_THAI_CAU_HINH" int
);
CREATE TABLE "C_LOAI_DOANH_NGHIEP" (
  "ID" tinyint NOT NULL PRIMARY KEY,
  "TEN_LOAI_DOANH_NGHIEP" nvarchar
);
CREATE TABLE "C_LOAI_DOANH_NGHIEPC_DOANH_NGHIEP" (
  "C_LOAI_DOANH_NGHIEP_ID" tinyint NOT NULL,
  "C_DOANH_NGHIEP_ID" int NOT NULL,
  PRIMARY KEY ("C_LOAI_DOANH_NGHIEP_ID", "C_DOANH_NGHIEP_ID")
);
CREATE TABLE "C_LOAI_DOTHI" (
  "LOAI_DOTHI_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_LOAI_DOTHI" nvarchar,
  "TEN_LOAI_DOTHI" nvarchar,
  "MO_TA" nvarchar,
  "CAP" int,
  "LOAI" int,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_LOAI_DUONG" (
  "LOAI_DUONG_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_LOAI_DUONG" nvarchar,
  "TEN_LOAI_DUONG" nvarchar,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_LOAI_GIA" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DICHVU_ID" nvarchar,
  "LOAIGIA_ID_CHA" int,
  "MA_LOAIGIA" nvarchar,
  "TEN_LOAIGIA" nvarchar,
  "GHICHU" nvarchar,
  "STT" int,
  "TRANGTHAI" bit,
  "DULIEU_SO" bit,
  "DULIEU_REF_ID" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "C_LOAI_GIA_TINH" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_DIA_BAN" nvarchar,
  "CAUHINH_ID" int,
  "DANHMUC_ID" int,
  "NGUOITAO_ID" int
);
CREATE TABLE "C_LOAI_HANG_HOA_DK_KK" (
  "MA_LOAI_HANG_HOA" nvarchar NOT NULL PRIMARY KEY,
  "TEN_LOAI_HANG_HOA" nvarchar,
  "MO_TA" nvarchar,
  "PERMISSION_ID" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_LOAI_HANG_HOA_DK_KKC_DOANH_NGHIEP" (
  "C_LOAI_HANG_HOA_DK_KK_MA_LOAI_HANG_HOA" nvarchar NOT NULL,
  "C_DOANH_NGHIEP_ID" int NOT NULL,
  PRIMARY KEY ("C_LOAI_HANG_HOA_DK_KK_MA_LOAI_HANG_HOA", "C_DOANH_NGHIEP_ID")
);
CREATE TABLE "C_LOAI_RUNG" (
  "LOAI_RUNG_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_LOAI_RUNG" nvarchar,
  "TEN_LOAI_RUNG" nvarchar,
  "LOAI_RUNG_CHA_ID" int,
  "PHANLOAI_RUNG_ID" int,
  "NHOM_RUNG_ID" uniqueidentifier,
  "GHI_CHU" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_LOAI_TAI_SAN" (
  "LOAI_TAI_SAN_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_LOAI_TAI_SAN" nvarchar,
  "TEN_LOAI_TAI_SAN" nvarchar,
  "GHICHU" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_LOAI_TAI_SAN_TDG" (
  "TDG_LOAI_TAI_SAN_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TDG_MA_LOAI_TAI_SAN" nvarchar,
  "TDG_TEN_LOAI_TAI_SAN" nvarchar,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_LOAI_VAT_LIEU_XD" (
  "LOAI_VAT_LIEU_XD_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_VAT_LIEU" nvarchar,
  "LOAI_CHA_ID" int,
  "MA_PHAN_CAP" nvarchar,
  "LA_CAP_NHO_NHAT" bit
);
CREATE TABLE "C_LOAI_XA" (
  "LOAI_XA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_LOAI_XA" nvarchar,
  "NGUOI_TAO" int
);
CREATE TABLE "C_LOAI_XE" (
  "MA_LOAI_XE" nvarchar NOT NULL PRIMARY KEY,
  "TEN_LOAI_XE" nvarchar,
  "TRANG_THAI" int
);
CREATE TABLE "C_MUCDICH_SUDUNG" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_MUCDICH" nvarchar,
  "TEN_MUCDICH" nvarchar,
  "MO_TA" nvarchar,
  "TRANGTHAI" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "C_NGUON_THONG_TIN" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_NGUON_THONG_TIN" nvarchar
);
CREATE TABLE "C_NHAN_HIEU" (
  "MA_NHAN_HIEU" nvarchar NOT NULL PRIMARY KEY,
  "TEN_NHAN_HIEU" nvarchar,
  "MA_LOAI_XE" nvarchar,
  "GHICHU" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_NHOM_BANG_GIA" (
  "NHOM_BANG_GIA_ID" uniqueidentifier NOT NULL PRIMARY KEY,
  "MA_NHOM" nvarchar,
  "TEN_NHOM" nvarchar,
  "GHI_CHU" nvarchar,
  "MO_TA" nvarchar,
  "LOAI_DICH_VU" nvarchar,
  "STT" int,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_NHOM_CHITIEU" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DICHVU_ID" nvarchar,
  "NHOM_CHITIEU_ID_CHA" int,
  "MA_NHOM_CHITIEU" nvarchar,
  "TEN_NHOM_CHITIEU" nvarchar,
  "GHICHU" nvarchar,
  "STT" int,
  "TRANGTHAI" bit,
  "DONVITINH_ID" int,
  "TEN_COT_KVHC" nvarchar,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "C_NHOM_TAI_SAN" (
  "NHOM_TAI_SAN_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_NHOM_TAI_SAN" nvarchar,
  "TEN_NHOM_TAI_SAN" nvarchar,
  "LOAI_TAI_SAN_ID" int,
  "GHICHU" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_PHAN_LOAI_DAT" (
  "LOAI_DAT_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_LOAI_DAT" nvarchar,
  "TEN_LOAI_DAT" nvarchar,
  "DON_VI_TINH" nvarchar,
  "CAP" int,
  "NHOM_BANG_GIA_ID" uniqueidentifier,
  "VI_TRI" int,
  "GHI_CHU" nvarchar,
  "STT" int,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_PHAN_LOAI_DAT_KG" (
  "LOAI_DAT_ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DAT_UID" uniqueidentifier,
  "MA_LOAI_DAT" nvarchar,
  "TEN_LOAI_DAT" nvarchar,
  "LOAI_DAT_CHA_ID" int,
  "DON_VI_TINH" nvarchar,
  "CAP" int,
  "LOAI_KHUNG_GIA" nvarchar,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_PHAN_LOAI_GIA" (
  "MA_PHAN_LOAI_GIA" nvarchar NOT NULL PRIMARY KEY,
  "TEN_PHAN_LOAI_GIA" nvarchar,
  "LOAI_DICHVU_ID" nvarchar,
  "GHICHU" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_PHANLOAI_RUNG" (
  "PHANLOAI_RUNG_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_PHANLOAI_RUNG" nvarchar,
  "TEN_PHANLOAI_RUNG" nvarchar,
  "GHI_CHU" nvarchar,
  "STT" int,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_PHANVUNG_KINHTE" (
  "PHANVUNG_KINHTE_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_PHAN_VUNG" nvarchar,
  "TEN_PHAN_VUNG" nvarchar,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime,
  "ID" int,
  "GIA_TRI" nvarchar,
  "GIA_TRI_SAP_XEP" int
);
CREATE TABLE "C_PHUONGPHAP_THAMDINH" (
  "PHUONGPHAP_THAMDINH_ID" integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE "C_PHUONGTHUC_THUCHIEN" (
  "PHUONG_THUC_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_PHUONG_THUC" nvarchar,
  "TEN_PHUONG_THUC" nvarchar,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_SANPHAM_DICHVU" (
  "SANPHAM_DICHVU_ID" integer PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE "C_THOIGIAN_SUDUNG" (
  "THOIGIAN_SUDUNG_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_THOIGIAN_SUDUNG" nvarchar,
  "THOIGIAN_SUDUNG" nvarchar,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_THONGBAO_HETHONG" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "NOI_DUNG" nvarchar,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_TRANGTHAI_RUNG" (
  "TRANGTHAI_RUNG_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_TRANGTHAI_RUNG" nvarchar,
  "TEN_TRANGTHAI_RUNG" nvarchar,
  "NHOM_RUNG_ID" uniqueidentifier,
  "GHI_CHU" nvarchar,
  "STT" int,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_TUOI_RUNG" (
  "TUOI_RUNG_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_TUOI_RUNG" nvarchar,
  "TEN_TUOI_RUNG" nvarchar,
  "GHI_CHU" nvarchar,
  "STT" int,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "C_VI_TRI" (
  "VI_TRI_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_VI_TRI" nvarchar,
  "MA_VI_TRI" nvarchar,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime,
  "TRANG_THAI" int,
  "VI_TRI" int
);
CREATE TABLE "C_VI_TRIC_NHOM_BANG_GIA" (
  "C_VI_TRI_VI_TRI_ID" int NOT NULL,
  "C_NHOM_BANG_GIA_NHOM_BANG_GIA_ID" uniqueidentifier NOT NULL,
  PRIMARY KEY ("C_VI_TRI_VI_TRI_ID", "C_NHOM_BANG_GIA_NHOM_BANG_GIA_ID")
);
CREATE TABLE "CH_BANG_GIA" (
  "CH_BANG_GIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_BANG_GIA" nvarchar,
  "TEN_BANG_GIA" nvarchar,
  "LOAI_DICH_VU" nvarchar,
  "FORM_NHAP_ID" int,
  "NHOM_BANG_GIA_ID" uniqueidentifier,
  "MA_DIA_BAN" nvarchar,
  "MA_TINH" nvarchar,
  "MA_HUYEN" nvarchar,
  "MA_XA" nvarchar,
  "DON_VI_TINH_ID" int,
  "LOAI_DAT_ID" int,
  "VI_TRI" int,
  "GROUP_COT" bit,
  "LA_TRA_CUU" bit,
  "TRANG_THAI" int,
  "BANGGIA_QUYETDINH_ID" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime,
  "CREATED_BY" int,
  "CREATE_DATE" datetime
);
CREATE TABLE "CH_BANG_GIA_COT" (
  "CH_BANG_GIA_COT_ID" integer PRIMARY KEY AUTOINCREMENT,
  "CH_BANG_GIA_ID" int,
  "COT_ID" uniqueidentifier,
  "GP_UNITPRICE_ID" int,
  "CREATED_BY" int,
  "CREATE_DATE" datetime,
  "ID" uniqueidentifier,
  "LA_DIEU_KIEN_GIA" int,
  "LA_HIEN_THI" int,
  "SORT_ORDER" int,
  "TEN_COT" nvarchar,
  "KIEU_COT" nvarchar
);
CREATE TABLE "CH_BANG_GIA_HANG" (
  "BANG_GIA_HANG_ID" uniqueidentifier NOT NULL PRIMARY KEY,
  "CH_BANG_GIA_ID" int,
  "BANG_GIA_HANG_CHA_ID" uniqueidentifier,
  "MA_DIA_BAN" nvarchar,
  "STT" int,
  "LA_CHA" bit,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "CH_BANG_GIA_HANG_DULIEU" (
  "HANG_DULIEU_ID" uniqueidentifier NOT NULL PRIMARY KEY,
  "BANG_GIA_HANG_ID" uniqueidentifier,
  "COT_ID" uniqueidentifier,
  "GIA_TRI" nvarchar,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime,
  "CH_BANG_GIA_HANG_DULIEU_ID" int,
  "CH_BANG_GIA_COT_ID" int,
  "CH_BANG_GIA_HANG_MUC_ID" int,
  "MA_TAI_SAN" nvarchar,
  "TEN_TAI_SAN" nvarchar,
  "QUYET_DINH_PD" nvarchar,
  "GIA_QD_PD" decimal,
  "ID" uniqueidentifier,
  "KIEU_GIA_TRI" nvarchar,
  "NHOM_BANG_GIA_ID" uniqueidentifier,
  "CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA_ID" uniqueidentifier,
  "TRANG_THAI" int,
  "MA_DIA_BAN" nvarchar,
  "LA_COT_GIA_TRI" int,
  "STT" int,
  "BIEU_MAU_ID" int,
  "LA_CHA" bit,
  "VI_TRI" int,
  "GEOJSON" nvarchar,
  "CH_BANG_GIA_ID" int,
  "COT_CHA_ID" uniqueidentifier,
  "RECORD_STATUS" bit,
  "DONVI_XAC_NHAN_ID" int
);
CREATE TABLE "CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA" (
  "ID" uniqueidentifier NOT NULL PRIMARY KEY,
  "CH_BANG_GIA_ID" int,
  "STT" int,
  "HANG_DULIEU_ID" uniqueidentifier,
  "BANGGIA_QUYETDINH_ID" int,
  "RECORD_STATUS" bit NOT NULL
);
CREATE TABLE "CH_CONGKHAI_TUDONG" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "HHDV_NN_DG_ID" int,
  "NGUOI_TAO" int
);
CREATE TABLE "CH_COT" (
  "COT_ID" uniqueidentifier NOT NULL PRIMARY KEY,
  "TEN_COT" nvarchar,
  "TEN_HIEN_THI" nvarchar,
  "KIEU_GIA_TRI" nvarchar,
  "COMPONENT_NAME" nvarchar,
  "COT_CHA_ID" uniqueidentifier,
  "VI_TRI" int,
  "VI_TRI_DAT_ID" int,
  "LOAI_DAT_ID" int,
  "CO_TRA_CUU" bit,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "CH_FORM_NHAP" (
  "FORM_NHAP_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_FORM_NHAP" nvarchar,
  "TEN_FORM_NHAP" nvarchar,
  "LOAI_DICH_VU" nvarchar,
  "NHOM_BANG_GIA_ID" uniqueidentifier,
  "MA_TINH" nvarchar,
  "MA_HUYEN" nvarchar,
  "MA_XA" nvarchar,
  "LA_KHUNG_GIA" bit,
  "THEO_LOAI_GIA" int,
  "MO_TA" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "CH_FORM_NHAP_COT" (
  "FORM_NHAP_COT_ID" integer PRIMARY KEY AUTOINCREMENT,
  "FORM_NHAP_ID" int,
  "COT_ID" uniqueidentifier
);
CREATE TABLE "CSTD_BANG_GIA" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "THANG" int,
  "NAM" int,
  "DON_VI_ID" int,
  "USER_ID" int,
  "TRANG_THAI" int,
  "NGAY_TAO" datetime,
  "TRANG_THAI_TRUYEN_NHAN" int
);
CREATE TABLE "CSTD_DM_CHI_SO" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "ID_CHA" int,
  "TEN_CHI_SO" nvarchar,
  "TEN_HIEN_THI" nvarchar,
  "MA_PHAN_CAP" nvarchar,
  "MA_CHI_SO" nvarchar
);
CREATE TABLE "CSTD_DU_LIEU_BANG_GIA" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANG_GIA_ID" int,
  "DM_CHI_SO_ID" int,
  "KY_GOC_NAM" decimal,
  "CUNG_THANG_NAM_TRUOC" decimal,
  "THANG_12_NAM_TRUOC" decimal,
  "THANG_TRUOC" decimal,
  "BINH_QUAN_CUNG_KY" decimal
);
CREATE TABLE "CSTD_FILE" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANG_GIA_ID" int,
  "TEN_FILE" nvarchar,
  "DATA_FILE" blob,
  "IS_IMPORT" bit
);
CREATE TABLE "CTKC_C_LOAI_CONGTRINH" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_LOAI_CONGTRINH" nvarchar,
  "TRANG_THAI" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime,
  "MA_LOAI_CONGTRINH" nvarchar,
  "MO_TA" nvarchar
);
CREATE TABLE "D_BANGGIA_FILE" (
  "BANGGIA_FILE_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_FILE" nvarchar,
  "DATA_FILE" blob,
  "BANGGIA_QUYETDINH_ID" int,
  "BANGGIA_QUYETDINH_TDG_ID" int,
  "BANGGIA_QUYETDINH_TTMS_ID" int,
  "FILE_NAME" nvarchar,
  "FILE_SIZE" integer
);
CREATE TABLE "D_BANGGIA_QUYETDINH" (
  "BANGGIA_QUYETDINH_ID" integer PRIMARY KEY AUTOINCREMENT,
  "HIEU_LUC_TU" datetime,
  "HIEU_LUC_DEN" datetime,
  "LOAI_QUYET_DINH" int,
  "QUYETDINH_TTBS" int,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int,
  "LOAI_DICH_VU" nvarchar,
  "SO_QUYET_DINH" nvarchar,
  "TRANG_THAI" int,
  "MA_DIA_BAN" nvarchar,
  "DON_VI_ID" int,
  "IS_CAPNHAT_HESO" int,
  "DOANH_NGHIEP_ID" int,
  "NGUON_THONG_TIN_ID" int,
  "MA_LINHVUC_CHUYENNGANH" nvarchar,
  "MA_LOAI_GIA" nvarchar,
  "NGAY_GUI" datetime,
  "NGAY_DUYET" datetime,
  "QUY" int,
  "NAM" int,
  "TRANG_THAI_CONG_KHAI" bit,
  "LOAI_TAI_SAN_ID" int,
  "IS_DON_VI_NHAP" bit,
  "TRANG_THAI_TRUYEN_NHAN" int,
  "MA_TINH" nvarchar,
  "MA_HUYEN" nvarchar,
  "MA_XA" nvarchar,
  "TEN_DIA_BAN" nvarchar,
  "TEN_DOANH_NGHIEP" nvarchar,
  "NGAY_BDAU_TINH_GIA" datetime,
  "NGAY_KTHUC_TINH_GIA" datetime,
  "isCapNhat" int
);
CREATE TABLE "D_BANGGIA_QUYETDINH_CHBANGGIA" (
  "ID" uniqueidentifier NOT NULL PRIMARY KEY,
  "BANGGIA_QUYETDINH_ID" int,
  "CH_BANG_GIA_ID" int
);
CREATE TABLE "D_BANGGIA_QUYETDINH_NSSH" (
  "ID" uniqueidentifier NOT NULL PRIMARY KEY,
  "D_BANGGIA_QUYETDINH_ID" int,
  "KHU_VUC_CAP_NUOC" nvarchar,
  "DON_VI_CAP_NUOC" nvarchar
);
CREATE TABLE "D_BANGGIA_QUYETDINH_TDG" (
  "BANGGIA_QUYETDINH_TDG_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "LOAI_TAI_SAN_ID" int,
  "THOIDIEM_THAMDINH" datetime,
  "MUC_DICH_TDG" nvarchar,
  "THOI_HAN_TDG" decimal,
  "SO_VAN_BAN_TDG" nvarchar,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int,
  "TRANG_THAI" int,
  "DON_VI_TD_ID" int,
  "MA_DIA_BAN" nvarchar,
  "MA_TINH" nvarchar,
  "MA_HUYEN" nvarchar,
  "MA_XA" nvarchar,
  "TEN_DIA_BAN" nvarchar,
  "TEN_DOANH_NGHIEP" nvarchar,
  "UPDATED_BY" nvarchar,
  "USER_NAME" nvarchar,
  "NGAY_BDAU_THUC_HIEN" datetime,
  "NGAY_GUI" datetime,
  "NGAY_DUYET" datetime,
  "QUY" int,
  "NAM" int
);
CREATE TABLE "D_BANGGIA_QUYETDINH_TTMS" (
  "BANGGIA_QUYETDINH_TTMS_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "TEN_NHA_THAU" nvarchar,
  "HINH_THUC_LCNT" int,
  "TEN_DU_AN" nvarchar,
  "NGAY_DAU_THAU" datetime,
  "NGAY_DUYET_KQ" datetime,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int,
  "LOAI_TAI_SAN_ID" int,
  "TRANG_THAI" int,
  "DON_VI_TTMS_ID" int,
  "TEN_GOI_THAU" nvarchar,
  "GIA_GOI_THAU" decimal,
  "GIA_TRUNG_THAU" decimal
);
CREATE TABLE "D_DULIEU_BANGGIA_CAUHINH" (
  "ID" uniqueidentifier NOT NULL PRIMARY KEY,
  "HANG_DULIEU_ID" uniqueidentifier,
  "BANG_GIA_HANG_ID" uniqueidentifier,
  "COT_ID" uniqueidentifier,
  "GIA_TRI" nvarchar,
  "BANGGIA_QUYETDINH_ID" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime,
  "BANG_GIA_HANG_CHA_ID" uniqueidentifier,
  "NHOM_BANG_GIA_ID" uniqueidentifier,
  "LOAI_DICH_VU" nvarchar,
  "TEN_KV_DV_HC" nvarchar,
  "LOAI_DAT_ID" int,
  "HE_SO" decimal,
  "GIA_TRI_OLD" nvarchar,
  "CH_BANG_GIA_ID" int,
  "DULIEU_BANGGIA_CAUHINH_ID" int,
  "GP_UNITPRICE_ID" int,
  "GP_UNITPRICE_MUCDO_ID" int,
  "DVTINH_ID" int,
  "SO_TAI_SAN" int,
  "CREATED_BY" int,
  "CREATED_DATE" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_CTKCHT" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "DON_VI_TINH_ID" int,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int,
  "TEN_CONG_TRINH" nvarchar,
  "LOAI_CONG_TRINH_ID" int,
  "LINH_VUC_ID" int,
  "GIA_CHO_THUE" decimal,
  "MA_DIA_BAN" nvarchar
);
CREATE TABLE "D_DULIEU_BANGGIA_DAT" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "PHANVUNG_KINHTE_ID" int,
  "LOAI_DOTHI_ID" int,
  "LOAI_XA_ID" int,
  "GIA_TOI_DA" decimal,
  "GIA_TOI_THIEU" decimal,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int,
  "LOAI_DAT_ID" int,
  "BANGGIA_QUYETDINH_ID" int,
  "LOAI_DICH_VU" nvarchar,
  "KHUVUC_HANHCHINH_ID" int,
  "DONVI_HANHCHINH_ID" int,
  "VI_TRI_ID" int,
  "MA_DIA_BAN" nvarchar,
  "GIA" decimal
);
CREATE TABLE "D_DULIEU_BANGGIA_DGQSDD" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "SO_VAN_BAN" nvarchar,
  "QD_KE_HOACH" nvarchar,
  "CANHAN_TOCHUC" nvarchar,
  "TEN_TAI_SAN" nvarchar,
  "GIA_TRUNG_GIA" decimal,
  "NGAY_DAU_GIA" datetime,
  "DIA_CHI" nvarchar,
  "THOI_HAN_SU_DUNG" decimal,
  "SO_TO" nvarchar,
  "SO_THUA_DAT" nvarchar,
  "BANGGIA_QUYETDINH_ID" int,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int
);
CREATE TABLE "D_DULIEU_BANGGIA_DTBH" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "HANG_CHO_ID" int,
  "DON_GIA_THEO_LOAI_CHO" decimal,
  "DON_VI_TINH_ID" int,
  "MA_DIA_BAN" nvarchar,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_DVK" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int
);
CREATE TABLE "D_DULIEU_BANGGIA_GDBDS" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_TINH" nvarchar,
  "MA_HUYEN" nvarchar,
  "MA_XA" nvarchar,
  "DOANH_NGHIEP_ID" int,
  "NOI_DUNG" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_GDDT" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "CAP_HOC_ID" int,
  "DIA_BAN" nvarchar,
  "HOC_PHI" decimal,
  "MA_DIA_BAN" nvarchar,
  "HIEU_LUC_TU" datetime,
  "HIEU_LUC_DEN" datetime,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_GDTTTT" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_TINH" nvarchar,
  "MA_HUYEN" nvarchar,
  "MA_XA" nvarchar,
  "TEN_TAI_SAN" nvarchar,
  "LOAI_GIA" int,
  "LOAI_BDS" int,
  "BEN_BAN_CHOTHUE" nvarchar,
  "BEN_MUA_THUE" nvarchar,
  "GIA_GIAO_DICH" decimal,
  "DON_VI_TINH_ID" int,
  "NGAY_GIAO_DICH" datetime,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_HHDV" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "HANG_HOA_ID" int,
  "MA_LOAI_HANG_HOA" nvarchar,
  "QUYCACH_CHATLUONG" nvarchar,
  "DON_VI_TINH_ID" int,
  "GIA_HIEN_HANH" decimal,
  "GIA_MOI" decimal,
  "GIA_TANG_GIAM" decimal,
  "TY_LE_TANG_GIAM" decimal,
  "MA_DIA_BAN" nvarchar,
  "LOAI_DICH_VU" nvarchar,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_HHDVKHAC" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "TEN_HANGHOA_DICHVU" nvarchar,
  "DON_VI_TINH" int,
  "DON_GIA" decimal,
  "HIEU_LUC_TU" datetime,
  "HIEU_LUC_DEN" datetime,
  "MA_DIA_BAN" nvarchar,
  "LOAI_DICH_VU" nvarchar,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_KGTDMN" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "NOI_DUNG" nvarchar,
  "DON_GIA_TU" decimal,
  "DON_GIA_DEN" decimal,
  "LOAI_DICH_VU" nvarchar,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_KGTNOXH" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "DULIEU_KHUNGGIA_ID" int,
  "LOAI_KHUNG_GIA" int,
  "DON_VI_TINH_ID" int,
  "TEN_DONVI_HANHCHINH" nvarchar,
  "GIA_BAN_TU" decimal,
  "GIA_BAN_DEN" decimal,
  "GIA_CHOTHUE_TU" decimal,
  "GIA_CHOTHUE_DEN" decimal,
  "SOTIEN_TRATRUOC_TU" decimal,
  "SOTIEN_TRATRUOC_DEN" decimal,
  "GIA_THUEMUA_TU" decimal,
  "GIA_THUEMUA_DEN" decimal,
  "SOTHANG_TOITHIEU" decimal,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_NSSH" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "DOITUONG_SUDUNG_ID" int,
  "MUCDICH_SUDUNG_ID" int,
  "DINHMUC_SUDUNG_ID" int,
  "DON_GIA" decimal,
  "DON_VI_TINH" nvarchar,
  "MA_DIA_BAN" nvarchar,
  "LOAI_DICH_VU" nvarchar,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_SPDV" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "DICHVU_CONGICH_ID" int,
  "HANG_HOA_ID" int,
  "PHUONGTHUC_THUCHIEN_ID" int,
  "DON_VI_TINH_ID" int,
  "DON_GIA" decimal,
  "MA_DIA_BAN" nvarchar,
  "HIEU_LUC_TU" datetime,
  "HIEU_LUC_DEN" datetime,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_SPDVTL_KHAC" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "DON_VI_TINH_ID" int,
  "PP_CAP_NUOC" int,
  "DT_DUNG_NUOC" nvarchar,
  "GIA" decimal,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_SPDVTL_LUA" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "DON_VI_TINH_ID" int,
  "BIENPHAP_CONGTRINH" nvarchar,
  "VUNG_MIEN" int,
  "GIA" decimal,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_TDG" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "BANGGIA_QUYETDINH_TDG_ID" int,
  "PHUONGPHAP_THAMDINH_ID" int,
  "DONVI_YEUCAU" int
);
CREATE TABLE "D_DULIEU_BANGGIA_TDG_NDBDS" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "BANGGIA_QUYETDINH_TDG_ID" int,
  "TEN_TAI_SAN" nvarchar,
  "DIA_CHI" nvarchar,
  "TINH" nvarchar,
  "QUAN_HUYEN" nvarchar,
  "XA_PHUONG" nvarchar,
  "DON_VI_TINH" nvarchar,
  "SO_LUONG" int,
  "SO_LUONG_TD" int,
  "SO_LUONG_TT" int,
  "DON_GIA" decimal,
  "DON_GIA_TD" decimal,
  "DON_GIA_TT" decimal,
  "DULIEU_DATNHA_ID" int,
  "HINH_THUC_ID" int,
  "MUCDICH_SD_ID" int,
  "LOAI_DAT" int,
  "DIEN_TICH_TT" decimal,
  "DIEN_TICH_QSD" decimal,
  "DIEN_TICH_XDCT" decimal,
  "GIA_DAT" decimal,
  "GIA_CHIET_KHAU" decimal,
  "GIA_DAT_QSD" decimal,
  "GIA_CHIET_KHAU_QSD" decimal,
  "THANH_TIEN" decimal,
  "NGAY_HIEU_LUC" datetime,
  "NGAY_KY" datetime,
  "MOCTIEU_ID" int,
  "MUC_DO" int,
  "IS_QSDDAT" bit,
  "DVHC_QUADOI" nvarchar,
  "THANH_TIEN_CHIET_KHAU" decimal,
  "THANH_TIEN_CHIET_KHAU_QSD" decimal,
  "ID_QUYHOACH_TAMNGHI" int,
  "ID_PHANLOAI_HUYEN" int,
  "ID_PHANLOAI_XA" int,
  "ID_PHANLOAI_DB_TT" int,
  "ID_PHANLOAI_QSD" int,
  "NGUYEN_GIA" decimal,
  "IS_TANGDAN" bit,
  "SO_TANG" int,
  "NGUYEN_GIA_DIEUCHINH" decimal,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_TDG_TAISAN" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "BANGGIA_QUYETDINH_TDG_ID" int,
  "TEN_TAI_SAN" nvarchar,
  "DACDIEM_KTKT" nvarchar,
  "XUAT_XU" nvarchar,
  "DON_VI_TINH" nvarchar,
  "SO_LUONG" int,
  "SO_LUONG_TD" int,
  "SO_LUONG_TT" int,
  "DON_GIA" decimal,
  "DON_GIA_TD" decimal,
  "DON_GIA_TT" decimal,
  "THANH_TIEN" decimal,
  "THANH_TIEN_TD" decimal,
  "DULIEU_TAISAN_ID" int,
  "SO_TINH_TRANG" int,
  "SO_PHONG" int,
  "NGAY_BATDAU" datetime,
  "NGAY_KETTHUC" datetime,
  "DANGCU_ID" int,
  "BIENPHAP_ID" int,
  "PP_TINH_GIA" int,
  "NGUYEN_NHAN_ID" int,
  "IS_LYDO" bit,
  "IS_NHA_CN" bit,
  "MUC_DO" int,
  "GIA_MOI" decimal,
  "SO_TAI_SAN" int,
  "GIA_TRI_CON_LAI" decimal,
  "NAM_SU_DUNG" int,
  "NAM_BAT_DAU" int,
  "NAM_KET_THUC" int,
  "ID_QSD_DAT_NHA" int,
  "NGUON_GIA" int,
  "NGAY_CHUNG_TU" datetime,
  "NGAY_BAN_GIAO" datetime,
  "NGAY_QUYET_TOAN" datetime,
  "NGAY_NHAP_LIEU" datetime,
  "NGAY_TINH_GIA" datetime,
  "NGUON_GOC" int,
  "ID_CSHN" int,
  "ID_DVHC" int,
  "ID_NGHI_DINH" int,
  "ID_QD_MUC_DO" int,
  "ID_QD_PHE_DUYET" int,
  "ID_QLCL" int,
  "NGUYEN_GIA" decimal,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_TDMN" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "DULIEU_KHUNGGIA_ID" int,
  "LOAI_KHUNG_GIA" int,
  "VI_TRI" nvarchar,
  "NOI_DUNG" nvarchar,
  "DON_GIA_THUE" decimal,
  "TY_LE" decimal,
  "DIEN_TICH" decimal,
  "GIA_HO_TRO" decimal,
  "TONG_TIEN_THUE" decimal,
  "DOI_TUONG_THUE" nvarchar,
  "THOI_GIAN_THUE" decimal,
  "HINH_THUC_TRA_TIEN" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_TGX" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "DON_VI_TINH_ID" int,
  "KHU_VUC_TGX" nvarchar,
  "MA_LOAI_XE" nvarchar,
  "GIA" decimal,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_THAU" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int
);
CREATE TABLE "D_DULIEU_BANGGIA_TNOXH" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "TEN_DV_CHO_BAN_THUEMUA" nvarchar,
  "HINH_THUC" int,
  "GIA_THUE" decimal,
  "GIA_THUE_MUA" decimal,
  "GIA_BAN" decimal,
  "DON_GIA_THUE" decimal,
  "SOTIEN_TRATRUOC" decimal,
  "SO_THANG" decimal,
  "HE_SO_TANG" decimal,
  "GIA" decimal,
  "DIEN_TICH" int,
  "DON_VI_TINH_ID" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_TSVH" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "LOAI_TAI_SAN_ID" int,
  "NHOM_TAI_SAN_ID" int,
  "MA_DIA_BAN" nvarchar,
  "TEN_TAI_SAN" nvarchar,
  "NAM_TRICH_LAP" int,
  "NAM_SU_DUNG" int,
  "SO_TANG" int,
  "DIEN_TICH" decimal,
  "THONGSO_KYTHUAT" nvarchar,
  "CHATLUONG_CONLAI" decimal,
  "NGUYEN_GIA" decimal,
  "GIATRI_CONLAI" decimal,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_TTMS" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "TEN_DU_AN" nvarchar,
  "TEN_GOI_THAU" nvarchar,
  "TEN_NHA_THAU" nvarchar,
  "DON_VI_MOI_THAU" nvarchar,
  "GIA_GOI_THAU" decimal,
  "GIA_TRUNG_THAU" decimal,
  "NGAY_DAU_THAU" datetime,
  "NGAY_DUYET_KQ" datetime,
  "HINH_THUC_THAU" int,
  "LOAI_HANG_HOA_ID" nvarchar,
  "TEN_LOAI_HANG_HOA" nvarchar,
  "MA_DIA_BAN" nvarchar,
  "HIEU_LUC_TU" datetime,
  "HIEU_LUC_DEN" datetime,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime
);
CREATE TABLE "D_DULIEU_BANGGIA_VLXD" (
  "DULIEU_BANGGIA_VLXD_ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_VAT_LIEU_ID" int,
  "DON_GIA" decimal,
  "BANGGIA_QUYETDINH_ID" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime,
  "TEN_VAT_LIEU" nvarchar,
  "DON_VI_TINH" nvarchar,
  "TEN_PHAN_LOAI_1" nvarchar,
  "TEN_PHAN_LOAI_2" nvarchar,
  "TEN_PHAN_LOAI_3" nvarchar,
  "TEN_PHAN_LOAI_4" nvarchar,
  "SAP_XEP" int,
  "CAP" int,
  "LA_GIA_CHI_TIET" bit
);
CREATE TABLE "D_DULIEU_BANGGIA_XLVCR" (
  "DULIEU_BANGGIA_ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_QUYETDINH_ID" int,
  "LOAI_DV_RAC_ID" int,
  "NOI_DUNG_THU" nvarchar,
  "DON_VI_TINH_ID" int,
  "GIA_DB_TINH" decimal,
  "GIA_DB_HUYEN" decimal,
  "NGAY_TAO" datetime,
  "NGUOI_TAO" int
);
CREATE TABLE "D_QUYETDINH_CONGBO" (
  "QUYETDINH_CONGBO_ID" integer PRIMARY KEY AUTOINCREMENT,
  "QUYETDINH_ID" int,
  "QUYETDINH_DUOC_CONGBO_ID" int
);
CREATE TABLE "DAT_C_NHOM" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_NHOM" nvarchar,
  "TEN_NHOM" nvarchar,
  "GHICHU" nvarchar,
  "STT" int,
  "TRANGTHAI" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "DAT_C_VUNG" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "NHOM_ID" int,
  "MA_VUNG" nvarchar,
  "TEN_VUNG" nvarchar,
  "GHICHU" nvarchar,
  "STT" int,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "HI_BANGGIA_QUYETDINH" (
  "HI_BANGGIA_QUYETDINH_ID" integer PRIMARY KEY AUTOINCREMENT,
  "HI_BG_QUYETDINH_ID" int,
  "NGAY_CAP_NHAT" datetime,
  "NGUOI_CAP_NHAT" int,
  "BANGGIA_QUYETDINH_ID" int,
  "NOI_DUNG" nvarchar
);
CREATE TABLE "HI_CHITIET_BANGGIA" (
  "HI_CHITIET_BANGGIA1" integer PRIMARY KEY AUTOINCREMENT,
  "HI_BANGGIA_QUYETDINH_ID" int,
  "NOI_DUNG" nvarchar,
  "GIA_TRI_CU" nvarchar,
  "GIA_TRI_MOI" nvarchar
);
CREATE TABLE "HOSO_C_COQUAN_BANHANH" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_COQUAN_BANHANH" nvarchar,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "HOSO_C_LOAI" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_LOAI" nvarchar,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "HOSO_C_TRANGTHAI" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_HS_TRANGTHAI" nvarchar,
  "MA" nvarchar,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "HOSO_FILE_DINHKEM" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "HSVB_ID" int,
  "FILE_PATH" nvarchar,
  "FILE_EXT" nvarchar,
  "FILE_XTYPE" nvarchar,
  "FILE_LENGTH" integer,
  "TEN_FILE_DINHKEM" nvarchar,
  "TOMTAT" nvarchar,
  "GHICHU" nvarchar,
  "STT" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "HOSO_VANBAN" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DICHVU_ID" nvarchar,
  "MA_DIA_BAN" nvarchar,
  "SO_HSVB" nvarchar,
  "TEN_HSVB" nvarchar,
  "NGAY_NHAN" datetime,
  "MA_CVQD" nvarchar,
  "COQUAN_BANHANH" nvarchar,
  "NGAY_BANHANH" datetime,
  "NOIDUNG" nvarchar,
  "HIEULUC_TUNGAY" datetime,
  "HIEULUC_DENNGAY" datetime,
  "STT" int,
  "TRANGTHAI" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime,
  "HSVB_TTBS" int,
  "LOAI_QUYET_DINH" int,
  "MOTA" nvarchar,
  "FILE_NAME" nvarchar
);
CREATE TABLE "HOSO_VANBAN_LIENQUAN" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "HSVB_ID_GOC" int,
  "HSVB_ID_LIENQUAN" int
);
CREATE TABLE "HOSO_VANBAN_QLNN" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "SO_HSVB" nvarchar,
  "TEN_HSVB" nvarchar,
  "HIEULUC_TUNGAY" datetime,
  "HIEULUC_DENNGAY" datetime,
  "TRANGTHAI" int,
  "FILE_NAME" nvarchar,
  "LOAI_HSVB" int,
  "NGUOITAO_ID" int,
  "STT" int,
  "NGAYTAO" datetime
);
CREATE TABLE "IDENTITY_CLIENT" (
  "Id" nvarchar NOT NULL PRIMARY KEY,
  "Description" nvarchar,
  "SecretKey" nvarchar,
  "ClientType" decimal,
  "IsActive" bit,
  "RefreshTokenLifeTime" decimal,
  "AllowedOrigin" nvarchar
);
CREATE TABLE "IDENTITY_REFRESH_TOKEN" (
  "Id" nvarchar NOT NULL PRIMARY KEY,
  "Identity" nvarchar,
  "ClientId" nvarchar,
  "IssuedUtc" datetime,
  "ExpiresUtc" datetime,
  "ProtectedTicket" nvarchar
);
CREATE TABLE "INTE_BAT_DONG_SAN" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN" nvarchar,
  "TINH" nvarchar,
  "HUYEN" nvarchar,
  "XA" nvarchar,
  "DON_GIA" decimal,
  "THONG_SO_KY_THUAT" nvarchar,
  "PHE_DUYET" bit,
  "NGUON_THONG_TIN" nvarchar,
  "NGAY_THU_THAP" datetime
);
CREATE TABLE "INTE_HANG_HOA_DICH_VU" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN" nvarchar,
  "DON_GIA" decimal,
  "PHAN_LOAI" nvarchar,
  "THONG_SO_KY_THUAT" nvarchar,
  "NGUON_DU_LIEU" nvarchar,
  "PHE_DUYET" bit,
  "NGAY_THU_THAP" datetime
);
CREATE TABLE "KHUVUC_DD_BANGGIA" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "BANGGIA_ID" int,
  "KHUVUC_DD_ID" int
);
CREATE TABLE "KHUVUC_DD_DIABAN" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "MA_DIA_BAN" nvarchar,
  "KHUVUC_DD_ID" int
);
CREATE TABLE "KHUVUC_DD_HC" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "LOAI_DICHVU_ID" nvarchar,
  "KHUVUC_DD_ID_CHA" int,
  "TEN_KHUVUC_DD" nvarchar,
  "GHICHU" nvarchar,
  "TRANGTHAI" bit,
  "STT" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime,
  "MA_KHUVUC_DD" nvarchar
);
CREATE TABLE "PERMISSION" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "NAME" nvarchar,
  "DESCRIPTION" nvarchar
);
CREATE TABLE "PERMISSIONASPNETROLE" (
  "PERMISSION_ID" int NOT NULL,
  "ASPNETROLE_Id" int NOT NULL,
  PRIMARY KEY ("PERMISSION_ID", "ASPNETROLE_Id")
);
CREATE TABLE "PERMISSIONASPNETUSER" (
  "PERMISSION_ID" int NOT NULL,
  "ASPNETUSER_Id" int NOT NULL,
  PRIMARY KEY ("PERMISSION_ID", "ASPNETUSER_Id")
);
CREATE TABLE "S_NGUOIDUNG" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_NGUOI" nvarchar,
  "CANBO_ID" int
);
CREATE TABLE "SYS_NGUOIDUNG_CERT" (
  "SYS_NGUOIDUNG_CERT_ID" blob NOT NULL PRIMARY KEY,
  "TEN_DANG_NHAP" nvarchar,
  "CERT_CONTENT" blob,
  "TU_NGAY" datetime,
  "DEN_NGAY" datetime,
  "MA_SO" nvarchar,
  "GHI_CHU" nvarchar,
  "TRANG_THAI" decimal
);
CREATE TABLE "sysdiagram" (
  "name" nvarchar NOT NULL PRIMARY KEY,
  "principal_id" int NOT NULL,
  "diagram_id" int NOT NULL,
  "version" int,
  "definition" blob
);
CREATE TABLE "SYSTEM_PARAMETERS" (
  "KEY" nvarchar NOT NULL PRIMARY KEY,
  "VALUE" nvarchar
);
CREATE TABLE "TAILIEU_HDSD" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_TAILIEU" nvarchar,
  "TRANGTHAI" int,
  "FILE_NAME" nvarchar,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime,
  "STT" int,
  "LOAI_TAILIEU" int
);
CREATE TABLE "TDG_C_DONVI_YEUCAU" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_DONVI_YEUCAU" nvarchar,
  "TRANGTHAI" int,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime,
  "MA_DONVI_YEUCAU" nvarchar,
  "GHICHU" nvarchar
);
CREATE TABLE "TDG_C_PHUONGPHAP" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_PHUONG_PHAP" nvarchar,
  "TRANG_THAI" int,
  "NGUOI_TAO" int,
  "NGAY_TAO" datetime,
  "MA_PHUONG_PHAP" nvarchar,
  "MO_TA" nvarchar
);
CREATE TABLE "THAU_C_HINHTHUC_LUACHON" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_HINHTHUC" nvarchar,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "THAU_C_LOAI_HANGHOA" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_LOAI_HANGHOA" nvarchar,
  "TRANGTHAI" bit,
  "NGUOITAO_ID" int,
  "NGAYTAO" datetime
);
CREATE TABLE "THEODOIGIA_DOANHNGHIEP" (
  "THEODOIGIA_DOANHNGHIEP_ID" integer PRIMARY KEY AUTOINCREMENT,
  "TEN_DOANHNGHIEP" nvarchar,
  "THOIGIAN_GUI_GIA" datetime
);
CREATE TABLE "TK_LUOT_TRUY_CAP" (
  "ID" integer PRIMARY KEY AUTOINCREMENT,
  "SO_LUOT" decimal,
  "LOAI_DICH_VU" nvarchar,
  "CHUC_NANG" nvarchar
);
CREATE TABLE "USERLOGIN" (
  "LoginProvider" nvarchar NOT NULL PRIMARY KEY,
  "ProviderKey" nvarchar,
  "UserId" int NOT NULL
);
