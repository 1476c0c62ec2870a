using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// Unit functions start at the default 0 because no explicit values are given.
    /// </summary>
    public enum ChucNangDonVi
    {
        /// <summary>
        /// Đơn vị quản lý
        /// </summary>
        [Description("Đơn vị quản lý")]
        DonViQuanLy,

        /// <summary>
        /// Đơn vị tổng hợp
        /// </summary>
        [Description("Đơn vị tổng hợp")]
        DonViTongHop
    }
}
