using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// Starts at 1, so 0 is not a valid member; the values after it follow in order, 2 to 6.
    /// Reordering the members changes stored numbers.
    /// </summary>
    public enum HinhThucXuLyKiemKe
    {
        /// <summary>
        /// Tăng tài sản
        /// </summary>
        [Description("Tăng tài sản")]
        TangTS = 1,
        /// <summary>
        /// Điều chuyển
        /// </summary>
        [Description("Điều chuyển")]
        DieuChuyen,
        /// <summary>
        /// Bán/chuyển nhượng
        /// </summary>
        [Description("Bán/chuyển nhượng")]
        BanCN,
        /// <summary>
        /// Thanh lý
        /// </summary>
        [Description("Thanh lý")]
        ThanhLy,
        /// <summary>
        /// Giảm khác
        /// </summary>
        [Description("Giảm khác")]
        GiamKhac,
        /// <summary>
        /// Thu hồi
        /// </summary>
        [Description("Thu hồi")]
        ThuHoi,
    }
}
