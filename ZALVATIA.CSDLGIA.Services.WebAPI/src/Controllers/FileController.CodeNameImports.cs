/*
 * Imports code/name category rows from an Excel workbook into one of four tables. Each public
 * importer hands ImportMaTen the table, the column holding the code, a marker the sheet must
 * carry, a label for messages and a setter that fills a new row. ImportMaTen checks each sheet
 * row, writes a verdict for it back into the workbook file, then adds all accepted rows in one
 * save. Codes are compared trimmed and case-insensitively against existing rows and against
 * earlier rows of the same sheet.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Http;
using OfficeOpenXml;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Importers that ImportFile calls for the code/name categories without a piece of their own.
    /// </summary>
    public partial class FileController : BaseController
    {
        [NonAction]
        public Task<string> ImportLoaiCongTrinh(string filePath)
        {
            // Besides code, name and description, the setter stamps TRANG_THAI = 1, the creator
            // and the current time, so imported rows start in use; the other three importers do
            // the same.
            return ImportMaTen(filePath, "DMLCT", db => db.C_LOAI_CONG_TRINH, x => x.MA_CONG_TRINH, "loại công trình",
                (x, ma, ten, moTa) => { x.MA_CONG_TRINH = ma; x.TEN_CONG_TRINH = ten; x.MOTA = moTa; x.TRANG_THAI = 1; x.NGUOI_TAO = CurrentUser.UserId; x.NGAY_TAO = DateTime.Now; });
        }

        [NonAction]
        public Task<string> ImportPhuongPhapTDG(string filePath)
        {
            return ImportMaTen(filePath, "phuongphaptdg", db => db.TDG_C_PHUONGPHAP, x => x.MA_PHUONG_PHAP, "phương pháp thẩm định giá",
                (x, ma, ten, moTa) => { x.MA_PHUONG_PHAP = ma; x.TEN_PHUONG_PHAP = ten; x.MO_TA = moTa; x.TRANG_THAI = 1; x.NGUOI_TAO = CurrentUser.UserId; x.NGAY_TAO = DateTime.Now; });
        }

        [NonAction]
        public Task<string> ImportBacHang(string filePath)
        {
            return ImportMaTen(filePath, "bachang", db => db.C_BAC_HANG, x => x.MA_BAC_HANG, "bậc hạng",
                (x, ma, ten, moTa) => { x.MA_BAC_HANG = ma; x.TEN_BAC_HANG = ten; x.MO_TA = moTa; x.TRANG_THAI = 1; x.NGUOI_TAO = CurrentUser.UserId; x.NGAY_TAO = DateTime.Now; });
        }

        [NonAction]
        public Task<string> ImportLinhVuc(string filePath)
        {
            return ImportMaTen(filePath, "DMLV", db => db.C_LINH_VUC, x => x.MA_LINH_VUC, "lĩnh vực",
                (x, ma, ten, moTa) => { x.MA_LINH_VUC = ma; x.TEN_LINH_VUC = ten; x.MOTA = moTa; x.TRANG_THAI = 1; x.NGUOI_TAO = CurrentUser.UserId; x.NGAY_TAO = DateTime.Now; });
        }

        /// <summary>
        /// Same sheet layout as ImportCuLy: the marker in E1, data from row 4 with the code in B,
        /// the name in C and the description in D; each row's result goes in E. Returns
        /// "success/total".
        /// </summary>
        private async Task<string> ImportMaTen<T>(string filePath, string mau, Func<CSDLGIA2Entities, DbSet<T>> bang,
            Expression<Func<T, string>> ma, string tenDanhMuc, Action<T, string, string, string> gan) where T : class, new()
        {
            CSDLGIA2Entities db = Repository.GetDbContext<CSDLGIA2Entities>();
            // Existing codes are loaded once, trimmed and lower-cased, and null codes are dropped
            // so the comparison below never meets them; a stored " AB " blocks a sheet code "ab".
            List<string> daCo = (await bang(db).Select(ma).ToListAsync()).Where(s => s != null).Select(s => s.Trim().ToLower()).ToList();
            List<T> moi = new List<T>();
            int dongThanhCong = 0;
            int tongSoDong = 0;
            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                var worksheet = package.Workbook.Worksheets[1];
                // A workbook without the expected marker in E1 is rejected before any row is read,
                // so nothing is written to the file or the database.
                if (worksheet.Cells["E1"].Value == null || worksheet.Cells["E1"].Value.ToString().Trim() != mau)
                {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
                }
                // Reading stops at the first row whose code and name cells are both empty; a row
                // with only one of them still counts toward the total and gets an error message.
                for (int row = 4; worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null; row++)
                {
                    tongSoDong++;
                    string maMoi = worksheet.Cells[row, 2].Value?.ToString().Trim();
                    string tenMoi = worksheet.Cells[row, 3].Value?.ToString().Trim();
                    // Checks run in order: missing code, duplicate code, missing name; only the
                    // first failing one is reported for the row.
                    string loi = string.IsNullOrEmpty(maMoi) ? "Thiếu mã " + tenDanhMuc
                        : daCo.Contains(maMoi.ToLower()) ? "Mã " + tenDanhMuc + " đã tồn tại"
                        : string.IsNullOrEmpty(tenMoi) ? "Thiếu tên " + tenDanhMuc : null;
                    if (loi == null)
                    {
                        T item = new T();
                        gan(item, maMoi, tenMoi, worksheet.Cells[row, 4].Value?.ToString());
                        moi.Add(item);
                        // Recording the accepted code makes a later row with the same code in this
                        // sheet fail; two rows both coded "X1" give "1/2".
                        daCo.Add(maMoi.ToLower());
                        dongThanhCong++;
                    }
                    // The verdict goes into column E of the same file, which is saved when the
                    // loop ends.
                    worksheet.Cells[row, 5].Value = loi ?? "Thành công";
                }
                package.Save();
            }
            // Rows reach the database only after the whole sheet has been read, in one
            // SaveChangesAsync.
            bang(db).AddRange(moi);
            await db.SaveChangesAsync();
            // Five rows read with three accepted gives "3/5".
            return dongThanhCong + "/" + tongSoDong;
        }
    }
}
