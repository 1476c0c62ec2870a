using System;

namespace ZALVATIA.CSDLGIA.Services.WebAPI
{
    /// <summary>
    /// Display helpers the controllers share.
    /// </summary>
    public static class Commons
    {
        /// <summary>
        /// The date as dd/MM/yyyy, or an empty text when there is none.
        /// </summary>
        public static string getDate(DateTime? date)
        {
            return date.HasValue ? date.Value.ToString("dd/MM/yyyy") : "";
        }
    }

    /// <summary>
    /// Values of LOAI_KHUNG_GIA on land classes: how a class's price frame is split.
    /// </summary>
    public static class ConstantLoaiKhungGia
    {
        public const string THEO_LOAI_XA = "THEO_LOAI_XA";
        public const string THEO_LOAI_DO_THI = "THEO_LOAI_DO_THI";
        public const string THEO_PHAN_VUNG_KINH_TE = "THEO_PHAN_VUNG_KINH_TE";
    }

    /// <summary>
    /// Levels (CAP) of land classes: level 0 is a title only, level 1 holds prices.
    /// </summary>
    public static class ConstantUuTien
    {
        public const int CAP_ZERO = 0;
        public const int CAP_ONE = 1;
    }

    /// <summary>
    /// Status of a price decision (TRANG_THAI_QD); 1 is approved and public.
    /// </summary>
    public enum BangGiaTrangThai
    {
        DaPheDuyet = 1
    }

    /// <summary>
    /// TRANG_THAI of a category row; 1 is in use.
    /// </summary>
    public enum TrangThaiHoatDong
    {
        Hoatdong = 1
    }
}
