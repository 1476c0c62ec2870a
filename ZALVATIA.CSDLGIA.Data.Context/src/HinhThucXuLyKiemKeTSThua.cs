using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// Ways to settle surplus assets found in a stock count. The value is fixed explicitly, so a
    /// saved number stays valid when members are added.
    /// </summary>
    public enum HinhThucXuLyKiemKeTSThua
    {
        /// <summary>
        /// Tăng tài sản
        /// </summary> 
        [Description("Tăng tài sản")]
        TangTS = 1,
    }
}
