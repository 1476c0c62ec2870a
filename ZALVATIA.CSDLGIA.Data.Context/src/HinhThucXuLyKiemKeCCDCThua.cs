using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// Ways to settle surplus tools found in a stock count. The value is set explicitly so that new
    /// members can be added without shifting it.
    /// </summary>
    public enum HinhThucXuLyKiemKeCCDCThua
    {
        /// <summary>
        /// Tăng công cụ dụng cụ
        /// </summary> 
        [Description("Tăng công cụ dụng cụ")]
        TangCCDC = 1,
    }
}
