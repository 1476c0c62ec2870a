/*
 * Enum whose values start at 1, so CapI is 1, CapII is 2 and DauMoi is 3.
 */
using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public enum HangCho
    {
        [Description("Cấp I")]
        CapI = 1,
        [Description("Cấp II")]
        CapII,
        [Description("Đầu mối")]
        DauMoi
    }
}
