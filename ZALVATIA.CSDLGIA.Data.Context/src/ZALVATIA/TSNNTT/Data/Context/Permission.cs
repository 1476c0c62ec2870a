using System.ComponentModel;

namespace ZALVATIA.TSNNTT.Data.Context
{
    /// <summary>
    /// Permission codes grouped by function. Each member has an explicit number, and the order of
    /// regions does not follow the numbers. Every number is a stored identifier, so an existing
    /// value must not change. A new member must take a number not yet used in this enum. Member
    /// names use a group prefix and a sequence, and the Description holds the label users see.
    /// </summary>
    public enum Permission
    {
        #region Hệ thống

        /// <summary>
        /// Quản lý người dùng
        /// </summary>
        [Description("Quản lý người dùng")]
        QTHT_001 = 62, 

        /// <summary>
        /// Quản lý nhóm người dùng
        /// </summary>
        [Description("Quản lý nhóm người dùng")]
        QTHT_002 = 63, 

        /// <summary>
        /// Phân quyền bảo mật theo đơn vị
        /// </summary>
        [Description("Phân quyền bảo mật theo đơn vị")]
        QTHT_003 = 64, 

        /// <summary>
        /// Phân quyền sử dụng chức năng hệ thống
        /// </summary>
        [Description("Phân quyền sử dụng chức năng hệ thống")]
        QTHT_004 = 65, 

        /// <summary>
        /// Thiết lập tham số hệ thống
        /// </summary>
        [Description("Thiết lập tham số hệ thống")]
        QTHT_005 = 66,

        /// <summary>
        /// Thiết lập tham số báo cáo
        /// </summary>
        [Description("Thiết lập tham số báo cáo")]
        QTHT_006 = 67,

        /// <summary>
        /// Thiết lập tham số đơn vị
        /// </summary>
        [Description("Thiết lập tham số đơn vị")]
        QTHT_007 = 68,

        /// <summary>
        /// Nhật ký hệ thống
        /// </summary>
        [Description("Nhật ký hệ thống")]
        QTHT_008 = 69,

        /// <summary>
        /// Thiết lập tham số nhập liệu
        /// </summary>
        [Description("Thiết lập tham số nhập liệu")]
        QTHT_009 = 70,

        #endregion Hệ thống
        #region Trao đổi dữ liệu trao đổi dữ liệu

        /// <summary>
        /// Number 71 follows right after the system group, which ends at 70.
        /// </summary>
        [Description("Trao đổi dữ liệu với ĐKTS")]
        TTDL_001 = 71,

        #endregion 

        #region MenuDanhMuc

        /// <summary>
        /// Bộ phận sử dụng
        /// </summary>
        [Description("Danh mục bộ phận sử dụng")]
        DM_001 = 47, 

        /// <summary>
        /// Lý do tăng
        /// </summary>
        [Description("Danh mục lý do tăng")]
        DM_002 = 48, 
        
        /// <summary>
        /// Catalogue permissions run from 47 to 61 in name order. Each new catalogue entry's number
        /// must also be checked against the whole enum, not only this region.
        /// </summary>
        [Description("Danh mục aa")]
        DM_003 = 49, 

        /// <summary>
        /// Nguồn hình thành tài sản
        /// </summary>
        [Description("Danh mục nguồn hình thành tài sản")]
        DM_004 = 50, 

        /// <summary>
        /// Hiện trạng sử dụng
        /// </summary>
        [Description("Danh  mục hiện trạng sử dụng")]
        DM_005 = 51, 

        /// <summary>
        /// Mục đích sử dụng
        /// </summary>
        [Description("Danh mục mục đích sử dụng")]
        DM_006 = 52, 

        /// <summary>
        /// Quốc gia
        /// </summary>
        [Description("Danh mục quốc gia")]
        DM_007 = 53, 

        /// <summary>
        /// Địa bàn
        /// </summary>
        [Description("Danh mục địa bàn")]
        DM_008 = 54, 

        /// <summary>
        /// Nhà cung cấp
        /// </summary>
        [Description("Danh mục nhà cung cấp")]
        DM_009 = 55, 
        
        /// <summary>
        /// Nhãn xe
        /// </summary>
        [Description("Danh mục nhãn xe")]
        DM_010 = 56,

        /// <summary>
        /// Loại tài sản
        /// </summary>
        [Description("Danh mục loại tài sản")]
        DM_011 = 57,

        /// <summary>
        /// Người sử dụng
        /// </summary>
        [Description("Danh mục người sử dụng")]
        DM_012 = 58,

        /// <summary>
        /// Đơn vị
        /// </summary>
        [Description("Danh mục đơn vị")]
        DM_013 = 59,

        /// <summary>
        /// Loại hình đơn vị
        /// </summary>
        [Description("Danh mục loại hình đơn vị")]
        DM_014 = 60,

        /// <summary>
        /// Chức danh
        /// </summary>
        [Description("Danh mục chức danh")]
        DM_015 = 61,

        #endregion MenuDanhMuc
        #region Báo cáo

        /// <summary>
        /// Tăng tài sản
        /// </summary>
        [Description("Tình hình tăng tài sản")]
        BC_001 = 31,

        /// <summary>
        /// Giảm tài sản
        /// </summary>
        [Description("Tình hình giảm tài sản")]
        BC_002 = 32,

        /// <summary>
        /// BC tình hình tăng/giảm theo sổ sách kế toán
        /// </summary>
        [Description("Báo cáo tình hình tăng/giảm tài sản theo sổ sách kế toán")]
        BC_003 = 33,

        /// <summary>
        /// Báo cáo chi tiết tình hình nâng cấp, sửa chữa lớn TSCĐ
        /// </summary>
        [Description("Báo cáo chi tiết tình hình nâng cấp, sửa chữa lớn TSCĐ")]
        BC_004 = 34,

        /// <summary>
        /// Báo cáo tổng hợp theo sổ sách kế toán
        /// </summary>
        [Description("Báo cáo tổng hợp theo sổ sách kế toán")]
        BC_005 = 35,

        /// <summary>
        /// Báo cáo bảng kê chi tiết kiểm kê
        /// </summary>
        [Description("Bảng kê chi tiết kiểm kê")]
        BC_006 = 36,

        /// <summary>
        /// Báo cáo tổng hợp kiểm kê
        /// </summary>
        [Description("Báo cáo tổng hợp kiểm kê")]
        BC_007 = 37,

        /// <summary>
        /// Nhóm báo cáo CCDC
        /// </summary>
        [Description("Nhóm báo cáo công cụ dụng cụ")]
        BC_008 = 38,

        [Description("Tình hình giảm tài sản")]
        BC_009 = 39,

        /// <summary>
        /// Báo cáo kê khai
        /// </summary>
        [Description("Báo cáo Kê Khai")]
        BC_010 = 40,

        /// <summary>
        /// Báo cáo tổng hợp hiện trạng sử dụng nhà đất
        /// </summary>
        [Description("Báo cáo tổng hợp hiện trạng sử dụng nhà đất")]
        BC_011 = 41,

        /// <summary>
        /// Báo cáo tổng hợp tình hình tăng giảm tài sản nhà nước
        /// </summary>
        [Description("Báo cáo tổng hợp tình hình tăng giảm tài sản nhà nước")]
        BC_012 = 42,

        /// <summary>
        /// Report numbers rise in step with the names from BC_001 = 31 to BC_016 = 46. That is, the
        /// number equals 30 plus the sequence.
        /// </summary>
        [Description("Báo cáo theo quyết định 19")]
        BC_013 = 43,

        [Description("Báo cáo Tài sản Dự án")]
        BC_014 = 44,

        [Description("Nhóm báo cáo khác")]
        BC_015 = 45,

        [Description("Báo cáo tuỳ biến")]
        BC_016 = 46,

        /// <summary>
        /// BC_017 does not follow that rule. It takes 73 because 47 to 72 are already used by other
        /// groups.
        /// </summary>
        [Description("Báo cáo chuyên đề")]
        BC_017 = 73,
        #endregion Báo cáo
        #region Công cụ dụng cụ

        /// <summary>
        /// Danh sách công cụ dụng cụ
        /// </summary>
        [Description("Danh sách công cụ dụng cụ")]
        CCDC_001 = 24,

        /// <summary>
        /// Nhập công cụ dụng cụ
        /// </summary>
        [Description("Nhập công cụ dụng cụ")]
        CCDC_002 = 25,

        /// <summary>
        /// Phân bổ công cụ dụng cụ
        /// </summary>
        [Description("Phân bổ công cụ dụng cụ")]
        CCDC_003 = 26,

        /// <summary>
        /// Luân chuyển công cụ dụng cụ
        /// </summary>
        [Description("Luân chuyển công cụ dụng cụ")]
        CCDC_004 = 27,

        /// <summary>
        /// Kiểm kê công cụ dụng cụ
        /// </summary>
        [Description("Kiểm kê công cụ dụng cụ")]
        CCDC_005 = 28,

        /// <summary>
        /// Tool permissions use 24 to 30 in name order. For example, CCDC_006 is 23 plus 6, which
        /// gives 29.
        /// </summary>
        [Description("Giảm công cụ dụng cụ")]
        CCDC_006 = 29,

        /// <summary>
        /// Danh sách công cụ dụng cụ nhận điều chuyển
        /// </summary>
        [Description("Danh sách công cụ dụng cụ nhận từ điều chuyển")]
        CCDC_007 = 30,
        #endregion Công cụ dụng cụ
        #region Khai báo tài sản

        /// <summary>
        /// Number 72 was the next unused value after 71, so this entry falls outside the range of
        /// the asset group.
        /// </summary>
        [Description("Văn bản tài liệu")]
        KHA_001 = 72,

        #endregion Khai báo tài sản
        #region Kế hoạch

        /// <summary>
        /// Quản lý kế hoạch mua sắm
        /// </summary>
        [Description("Quản lý kế hoạch mua sắm")]
        KH_001 = 1,

        /// <summary>
        /// Điều chuyển tài sản mua sắm tập trung
        /// </summary>
        [Description("Điều chuyển tài sản do mua sắm tập trung")]
        KH_002 = 2,
        #endregion Kế hoạch

        #region Tài sản

        /// <summary>
        /// Danh sách tài sản đơn vị
        /// </summary>
        [Description("Danh sách tài sản đơn vị")]
        TS_001 = 3,

        /// <summary>
        /// Đất
        /// </summary>
        [Description("Tăng TSCĐ là đất")]
        TS_002 = 4,

        /// <summary>
        /// Nhà
        /// </summary>
        [Description("Tăng TSCĐ là nhà")]
        TS_003 = 5,

        /// <summary>
        /// Vật kiến trúc
        /// </summary>
        [Description("Tăng TSCĐ là vật kiến trúc")]
        TS_004 = 6,

        /// <summary>
        /// Kho dự trữ quốc gia
        /// </summary>
        [Description("Tăng TSCĐ là kho dự trữ quốc gia")]
        TS_005 = 7,

        /// <summary>
        /// Phương tiện vận tải
        /// </summary>
        [Description("Tăng TSCĐ là phương tiện vận tải")]
        TS_006 = 8,

        /// <summary>
        /// Tài sản khác
        /// </summary>
        [Description("Tăng TSCĐ khác")]
        TS_007 = 9,

        /// <summary>
        /// Tài sản thuê mượn
        /// </summary>
        [Description("Tăng TSCĐ đi thuê đi mượn")]
        TS_008 = 10,

        /// <summary>
        /// Theo dõi tài sản đã nhập
        /// </summary>
        [Description("Theo dõi tài sản đã nhập")]
        TS_009 = 11,

        /// <summary>
        /// Tài sản nhận từ điều chuyển
        /// </summary>
        [Description("Tài sản nhận từ điều chuyển")]
        TS_010 = 12,

        /// <summary>
        /// Thay đổi giá trị tài sản
        /// </summary>
        [Description("Thay đổi giá trị tài sản")]
        TS_011 = 13,

        /// <summary>
        /// Thay đổi thông tin tài sản
        /// </summary>
        [Description("Thay đổi thông tin tài sản")]
        TS_012 = 14,

        /// <summary>
        /// Giảm tài sản
        /// </summary>
        [Description("Giảm tài sản")]
        TS_013 = 15,

        /// <summary>
        /// Cho thuê tài sản
        /// </summary>
        [Description("Cho thuê tài sản")]
        TS_014 = 16,

        /// <summary>
        /// Kiểm kê tài sản
        /// </summary>
        [Description("Kiểm kê tài sản")]
        TS_015 = 17,

        /// <summary>
        /// Thay đổi nhóm tài sản
        /// </summary>
        [Description("Thay đổi nhóm tài sản")]
        TS_016 = 18,

        /// <summary>
        /// Khai báo khấu hao tài sản
        /// </summary>
        [Description("Khai báo khấu hao tài sản")]
        TS_017 = 19,

        /// <summary>
        /// Khoá sổ tài sản
        /// </summary>
        [Description("Khoá sổ tài sản")]
        TS_018 = 20,

        /// <summary>
        /// Mở sổ tài sản
        /// </summary>
        [Description("Mở sổ tài sản")]
        TS_019 = 21,

        /// <summary>
        /// Tính hao mòn khấu hao
        /// </summary>
        [Description("Tính hao mòn khấu hao")]
        TS_020 = 22,
        /// <summary>
        /// bổ sung thông tin tài sản
        /// </summary>
        [Description("Bổ sung thông tin tài sản")]
        TS_021 = 23,
        /// <summary>
        /// Sửa xóa biến động tài sản
        /// </summary>
        [Description("Sửa xóa biến động tài sản")]
        TS_024 = 24,
        /// <summary>
        /// Asset numbers mostly run as the sequence plus 2, for example TS_001 = 3 and TS_021 = 23.
        /// TS_024 and TS_025 instead use numbers equal to their sequence.
        /// </summary>
        [Description("Thêm mới biến động tài sản")]
        TS_025 = 25,
        #endregion Tài sản
    }
}
