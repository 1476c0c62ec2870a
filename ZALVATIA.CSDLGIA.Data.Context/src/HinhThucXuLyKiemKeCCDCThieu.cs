using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// Ways to settle tools missing in a stock count. The numbers are fixed explicit values rather
    /// than positions, so they can be stored and compared. Adding or reordering members must not
    /// renumber the existing ones.
    /// </summary>
    public enum HinhThucXuLyKiemKeCCDCThieu
    {
        /// <summary>
        /// Lập giấy báo hỏng mất
        /// </summary> 
        [Description("Lập giấy báo hỏng mất")]
        LapGiayBaoHong = 2,
        /// <summary>
        /// Giảm khác
        /// </summary> 
        [Description("Giảm khác")]
        GiamKhac = 3,
    }
}
