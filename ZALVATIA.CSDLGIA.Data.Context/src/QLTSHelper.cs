using System;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Data.Context {
    public class QLTSHelper {
        /// <summary>
        /// Dùng cho tính số năm sử dụng còn lại của tài sản sau 01/01/2015
        /// </summary>
        public static short TinhSoNamSuDungConLaiSau2015(DateTime ngayTinh, decimal giaTriConLai, decimal nguyenGia, decimal tyLeHaoMon) {
            // Negative values are clamped to zero, so the result is never negative.
            giaTriConLai = Math.Max(0, giaTriConLai);
            nguyenGia = Math.Max(0, nguyenGia);
            // Dates before 2015 throw instead of returning a value.
            if (ngayTinh.Year >= 2015) {
                if (nguyenGia > 0 && tyLeHaoMon > 0) {
                    // Rounds up by whole years. For example, a remaining value of 50 with an
                    // original cost of 100 and a rate of 0.15 gives 50 / 15 = 3.33, which becomes
                    // 4. A rate of zero or below returns 0 to avoid dividing by zero.
                    return (short) Math.Ceiling(giaTriConLai / (nguyenGia * tyLeHaoMon));
                }
                return 0;
            } else {
                throw new Exception("Ngày tính phải sau năm 2015");
            }
        }

        /// <summary>
        /// Dùng cho tính số năm sử dụng còn lại của tài sản sau 01/01/2015
        /// </summary>
        public static short TinhSoNamSuDungConLaiSau2015(decimal giaTriConLai, decimal nguyenGia, decimal thoiGianHaoMon) {
            giaTriConLai = Math.Max(0, giaTriConLai);
            nguyenGia = Math.Max(0, nguyenGia);
            if (nguyenGia == 0) { return 0; }

            // Divides before multiplying. For example, 30 / 100 * 10 = 3. A fractional result such
            // as 3.2 rounds up to 4.
            return (short) Math.Ceiling(((decimal) giaTriConLai) / ((decimal) nguyenGia) * thoiGianHaoMon);
        }

        /// <summary>
        /// Dùng cho tính số tháng đã khấu hao còn lại của tài sản
        /// </summary>
        /// <returns>
        /// GiaTriTinhKhauHao == 0 : return 0
        /// </returns>
        public static short TinhSoThangKhauHaoConLai(decimal giaTriConLai, decimal giaTriTinhKhauHao, int thoiGianKhauHao) {
            // Any zero input returns 0, which also guards against dividing by zero. Negative
            // inputs are not clamped and can give a negative result.
            if (giaTriConLai == 0 || giaTriTinhKhauHao == 0 || thoiGianKhauHao == 0) { return 0; }
            // For example, 25 / 100 * 60 = 15 months. The cast to short overflows silently above
            // 32767.
            return (short) Math.Ceiling(((decimal) giaTriConLai) / ((decimal) giaTriTinhKhauHao) * (decimal) thoiGianKhauHao);
        }

    }
}
