using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// Ways to settle assets missing in a stock count. Each member carries an explicit value, so a
    /// stored number keeps its meaning even if members are reordered. New members need a value not
    /// already used here.
    /// </summary>
    public enum HinhThucXuLyKiemKeTSThieu
    {
        /// <summary>
        /// Điều chuyển
        /// </summary> 
        [Description("Điều chuyển")]
        DieuChuyen = 2,
        /// <summary>
        /// Bán/chuyển nhượng
        /// </summary> 
        [Description("Bán/chuyển nhượng")]
        BanCN = 3,
        /// <summary>
        /// Thanh lý
        /// </summary> 
        [Description("Thanh lý")]
        ThanhLy = 4,
        /// <summary>
        /// Giảm khác
        /// </summary> 
        [Description("Giảm khác")]
        GiamKhac = 5,
        /// <summary>
        /// Thu hồi
        /// </summary> 
        [Description("Thu hồi")]
        ThuHoi = 6,
    }

}
