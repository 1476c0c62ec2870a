/*
 * Adds four action codes to LogType, each a single distinct bit from 0x08 to 0x40, so they can be
 * combined with bitwise OR and tested with AND. The Description attributes carry their display
 * text.
 */
using ZALVATIA.Utils.Repository.Audit;
using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context.Static
{
    public class QLTSLogType : LogType
    {
        [Description("Xem")]
        public const int View = 0x08;

        [Description("Đăng nhập")]
        public const int Login = 0x10;

        [Description("Đăng xuất")]
        public const int Logout = 0x20;

        [Description("Chuyển đơn vị")]
        public const int ChangeUnit = 0x40;
    }
}
