/*
 * Lists review states numbered 1 to 5, each with a Description for display;
 * default(TrangThaiKiemKe) is 0, which no member has.
 */
using System.ComponentModel;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public enum TrangThaiKiemKe
    {
        [Description("Chờ duyệt")]
        ChoDuyet = 1,
        [Description("Đã duyệt - chờ xử lý")]
        DaDuyetChoXuLy = 2,
        [Description("Đã xử lý xong")]
        DaXuLyXong = 3,
        [Description("Từ chối")]
        TuChoi = 4,
        [Description("Hủy duyệt")]
        HuyDuyet = 5
    }
}
