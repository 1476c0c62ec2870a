/*
 * Plain carrier classes with only auto-properties and no logic, so every value is whatever the
 * filling code assigned. Non-nullable members such as DULIEU_BANGGIA_ID, DOANHNGHIEP_ID or
 * IS_HE_SO read 0 when left unset, so a reader cannot tell an unset int from a real 0. None of
 * them holds a navigation, so anything needed later must be copied in when the object is built.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Flat views of decision data that the BangGiaQuyetDinh mappings fill.
    /// </summary>
    public class DuLieuBangGiaQuyetDinhTaiSanDTO
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        /// <summary>
        /// Non-nullable here, though D_DULIEU_BANGGIA_GDBDS.DOANH_NGHIEP_ID is Nullable&lt;int&gt;;
        /// a null source needs a value chosen before assignment.
        /// </summary>
        public int DOANHNGHIEP_ID { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public string DACDIEM_KTKT { get; set; }
        public string XUAT_XU { get; set; }
        public string DON_VI_TINH { get; set; }
        public string MUC_DICH_TDG { get; set; }
        public DateTime? THOIDIEM_THAMDINH { get; set; }
        /// <summary>
        /// BANGGIA_QUYETDINH_TRANGTHAI and QUYETDINH_TDG_TRANGTHAI are separate nullable ints;
        /// filling one does not fill the other.
        /// </summary>
        public int? BANGGIA_QUYETDINH_TRANGTHAI { get; set; }
        public int? QUYETDINH_TDG_TRANGTHAI { get; set; }
        public int? DON_VI_ID { get; set; }
        public int? SO_LUONG { get; set; }
        public int? DON_VI_TD_ID { get; set; }
        public decimal? DON_GIA { get; set; }
        public decimal? DON_GIA_TD { get; set; }
        public decimal? THANH_TIEN { get; set; }
        public decimal? THANH_TIEN_TD { get; set; }
    }

    /// <summary>
    /// Shares fourteen members with DuLieuBangGiaQuyetDinhTaiSanDTO; in place of the rest it has
    /// DIA_CHI, XA_PHUONG, QUAN_HUYEN and TEN_DIA_BAN.
    /// </summary>
    public class DuLieuBangGiaQuyetDinhNDBDSDTO
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public int DOANHNGHIEP_ID { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public string DIA_CHI { get; set; }
        public string XA_PHUONG { get; set; }
        public string QUAN_HUYEN { get; set; }
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        public string TEN_DIA_BAN { get; set; }
        public DateTime? THOIDIEM_THAMDINH { get; set; }
        public int? BANGGIA_QUYETDINH_TRANGTHAI { get; set; }
        public int? QUYETDINH_TDG_TRANGTHAI { get; set; }
        public int? DON_VI_ID { get; set; }
        public int? SO_LUONG { get; set; }
        public decimal? DON_GIA { get; set; }
    }

    public class DonViDataDTO
    {
        /// <summary>
        /// Holds the area name, not an id.
        /// </summary>
        public string DIA_BAN_ID { get; set; }
        /// <summary>
        /// CAP_DIA_BAN_ID and CAP_DIA_BAN_ID_TDG are separate nullable ints; nothing here keeps
        /// them equal.
        /// </summary>
        public int? CAP_DIA_BAN_ID { get; set; }
        public int? CAP_DIA_BAN_ID_TDG { get; set; }
        public string MUC_DICH_TDG { get; set; }
    }

    public class D_BANGGIA_QUYETDINHDTO
    {
        public int ID { get; set; }
        public string TEN_OBJECT { get; set; }
    }

    /// <summary>
    /// Its NGUOI_TAO is a string, while entity rows keep NGUOI_TAO as Nullable&lt;int&gt;, so an
    /// int id has to be turned into text when filling it.
    /// </summary>
    public class HI_BANGGIA_QUYETDINHDTO
    {
        public int ID { get; set; }
        /// <summary>
        /// User name of the creator.
        /// </summary>
        public string NGUOI_TAO { get; set; }
    }

    public class BangGiaDTO
    {
        public string TEN_DON_VI_TINH { get; set; }
        public string TEN_DIA_BAN1 { get; set; }
        public string TEN_DIA_BAN2 { get; set; }
        /// <summary>
        /// IS_KHUNG_GIA is bool?, so null is a third state beside true and false.
        /// </summary>
        public bool? IS_KHUNG_GIA { get; set; }
    }

    /// <summary>
    /// Its six members match, in name and type, six of D_DULIEU_BANGGIA_CAUHINHDTO, so values can
    /// be copied across one to one.
    /// </summary>
    public class BangGiaHangDataDTO
    {
        public string KIEU_GIA_TRI { get; set; }
        public string COMPONENT_NAME { get; set; }
        public int? VI_TRI { get; set; }
        public bool? LA_CHA { get; set; }
        public Guid? COT_CHA_ID { get; set; }
        /// <summary>
        /// IS_HE_SO is an int, not a bool, so it accepts any number and defaults to 0.
        /// </summary>
        public int IS_HE_SO { get; set; }
    }

    public class D_DULIEU_BANGGIA_CAUHINHDTO
    {
        public Guid? BANG_GIA_HANG_ID { get; set; }
        public Guid? HANG_DULIEU_ID { get; set; }
        public Guid? COT_ID { get; set; }
        public Guid? COT_CHA_ID { get; set; }
        public int IS_HE_SO { get; set; }
        public string TEN_KV_DV_HC { get; set; }
        /// <summary>
        /// GIA_TRI and GIA_TRI_OLD are strings, so a number in them must be parsed before use, and
        /// text such as 1,5 parses differently by culture; the class keeps both without comparing
        /// them.
        /// </summary>
        public string GIA_TRI { get; set; }
        public string GIA_TRI_OLD { get; set; }
        public string KIEU_GIA_TRI { get; set; }
        public string COMPONENT_NAME { get; set; }
        /// <summary>
        /// HE_SO is a decimal? kept apart from the int IS_HE_SO; nothing here sets one from the
        /// other.
        /// </summary>
        public decimal? HE_SO { get; set; }
        public int? VI_TRI { get; set; }
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        public int? CH_BANG_GIA_ID { get; set; }
        public bool? LA_CHA { get; set; }
    }

    public class D_BANGGIA_QUYETDINH_TDGDTO
    {
        /// <summary>
        /// ID and BANGGIA_QUYETDINH_TDG_ID are both non-nullable ints, while BANGGIA_QUYETDINH_ID
        /// may be null.
        /// </summary>
        public int ID { get; set; }
        public int BANGGIA_QUYETDINH_TDG_ID { get; set; }
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        public int? LOAI_TAI_SAN_ID { get; set; }
        public int? NGUOI_TAO { get; set; }
        public int? DON_VI_TD_ID { get; set; }
        public int? TRANG_THAI { get; set; }
        public DateTime? THOIDIEM_THAMDINH { get; set; }
        public DateTime? NGAY_TAO { get; set; }
        public string MUC_DICH_TDG { get; set; }
        public string SO_VAN_BAN_TDG { get; set; }
        /// <summary>
        /// THOI_HAN_TDG is decimal?, so it can hold fractions, not only whole numbers.
        /// </summary>
        public decimal? THOI_HAN_TDG { get; set; }
    }
}
