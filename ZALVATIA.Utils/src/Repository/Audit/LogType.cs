/*
 * Bit-flag int constants 1, 2 and 4 for audit log types, each with a Description label for
 * display.
 */
using System.ComponentModel;

namespace ZALVATIA.Utils.Repository.Audit
{
    /// <summary>
    /// 日志类型（位标志），可被继承扩展
    /// </summary>
    public class LogType
    {
        [Description("Thêm mới")]
        public const int Insert = 0x01;

        [Description("Sửa")]
        public const int Update = 0x02;

        [Description("Xóa")]
        public const int Delete = 0x04;
    }
}
