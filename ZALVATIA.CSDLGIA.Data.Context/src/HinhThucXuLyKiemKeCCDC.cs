using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// Starts at 1, so the later members are 2 and 3. Inserting a member shifts the values that are
    /// already persisted.
    /// </summary>
    public enum HinhThucXuLyKiemKeCCDC
    {
        /// <summary>
        /// Tăng công cụ dụng cụ
        /// </summary>
        [Description("Tăng công cụ dụng cụ")]
        TangCCDC = 1,
        /// <summary>
        /// Lập giấy báo hỏng mất
        /// </summary>
        [Description("Lập giấy báo hỏng mất")]
        LapGiayBaoHong,
        /// <summary>
        /// Giảm khác
        /// </summary>
        [Description("Giảm khác")]
        GiamKhac,
    }
}
