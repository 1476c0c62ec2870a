/*
 * Reads rows from the first worksheet of an uploaded Excel file into catalogue entities (usage
 * objects, land price types, execution methods, brands and asset types) and adds them to the
 * database through the shared Entity Framework context. Each method checks the required cells of
 * each row, writes a status message back into a status column of that same row, and saves the
 * annotated workbook to the original path before touching the database. Rows are accepted into an
 * in-memory list and then filtered against codes already stored. The brand and asset-type imports
 * first check a marker cell that identifies the template, and they return a "successful/total" row
 * count.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public partial class FileController : BaseController
    {
        /// <summary>
        /// Imports usage objects from column 1 (code) and column 2 (name), with status text in
        /// column 3. NonAction stops Web API from exposing this public method as a routed action.
        /// </summary>
        [NonAction]
        public async Task ImporDoiTuongSuDung(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_DOITUONG_SUDUNG> ListDTSD = new List<C_DOITUONG_SUDUNG>();
            FileInfo newFile = new FileInfo(filePath);
            using (var package = new ExcelPackage(newFile))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                try
                {
                    // Row 1 is treated as a header, so reading starts at row 2.
                    int row = 2;
                    // The loop ends at the first row whose column 1 is null, so any rows after a
                    // gap are never read. For example, if rows 2 and 3 are filled and row 4 is
                    // blank, only two rows are processed even if row 5 holds data.
                    while (worksheet.Cells[row, 1].Value != null)
                    {
                        try
                        {
                            C_DOITUONG_SUDUNG dtsd = new C_DOITUONG_SUDUNG();
                            // Column 1 cannot be null here, but it can still hold only whitespace.
                            // Such a row gets a status message and is skipped, and row must
                            // advance before continue or the loop would never end.
                            if (worksheet.Cells[row, 1].Value != null && worksheet.Cells[row, 1].Value.ToString().Trim() != "") { dtsd.MA_DOI_TUONG = worksheet.Cells[row, 1].Value.ToString(); } else { worksheet.Cells[row, 3].Value = "Thiếu mã nhom"; row++; continue; }
                            if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "") { dtsd.TEN_DOI_TUONG = worksheet.Cells[row, 2].Value.ToString(); } else { worksheet.Cells[row, 3].Value = "Thiếu tên nhom"; row++; continue; }
                            // New records are stored with status 1.
                            dtsd.TRANG_THAI = 1;
                            ListDTSD.Add(dtsd);
                            worksheet.Cells[row, 3].Value = "Thành công";
                            row++;
                        }
                        catch (Exception ex)
                        {
                            // A failure on one row is written into that row's status cell and the
                            // loop moves on, so one bad row does not stop the rest of the import.
                            worksheet.Cells[row, 3].Value = "Không thành công" + ex.Message;
                            row++;
                        }
                    }
                    package.Save();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                package.Save();

                // Stored codes are loaded only after the workbook is saved. A row marked
                // successful in the sheet can therefore still be dropped here if its code already
                // exists in the table.
                var ListDTSDDaCo = await db.C_DOITUONG_SUDUNG.Select(x => x.MA_DOI_TUONG).ToListAsync();
                // Removes rows whose code is already stored and rows with an empty code, then
                // reverses the list so rows are added in reverse sheet order. Codes repeated
                // within the sheet are not removed by this filter.
                ListDTSD = ListDTSD.Where(x => ListDTSDDaCo.Contains(x.MA_DOI_TUONG) == false && string.IsNullOrEmpty(x.MA_DOI_TUONG) == false).Reverse().ToList();
                db.C_DOITUONG_SUDUNG.AddRange(ListDTSD);
                // All accepted rows are written in one SaveChangesAsync call.
                await db.SaveChangesAsync();
            }
        }
        /// <summary>
        /// Imports land price types with the same column layout and flow as the usage-object
        /// import, and also records the creating user and the creation time on each row.
        /// </summary>
        [NonAction]
        public async Task ImporGiaDat(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_GIA_DAT> ListGiaDat = new List<C_GIA_DAT>();
            FileInfo newFile = new FileInfo(filePath);
            using (var package = new ExcelPackage(newFile))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                try
                {
                    int row = 2;
                    while (worksheet.Cells[row, 1].Value != null)
                    {
                        try
                        {
                            C_GIA_DAT gd = new C_GIA_DAT();
                            if (worksheet.Cells[row, 1].Value != null && worksheet.Cells[row, 1].Value.ToString().Trim() != "") { gd.MA_GIA_DAT = worksheet.Cells[row, 1].Value.ToString(); } else { worksheet.Cells[row, 3].Value = "Thiếu mã nhom"; row++; continue; }
                            if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "") { gd.TEN_GIA_DAT = worksheet.Cells[row, 2].Value.ToString(); } else { worksheet.Cells[row, 3].Value = "Thiếu tên nhom"; row++; continue; }
                            gd.TRANG_THAI = 1;
                            // The creator comes from the current user exposed by the base
                            // controller, and the creation time uses local server time.
                            gd.NGUOI_TAO = CurrentUser.UserId;
                            gd.NGAY_TAO = DateTime.Now;
                            ListGiaDat.Add(gd);
                            worksheet.Cells[row, 3].Value = "Thành công";
                            row++;
                        }
                        catch (Exception ex)
                        {
                            worksheet.Cells[row, 3].Value = "Không thành công" + ex.Message;
                            row++;
                        }
                    }
                    package.Save();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                package.Save();
                // Loads the stored land price codes to filter out rows whose codes already exist.
                var ListGiaDatDaCo = await db.C_GIA_DAT.Select(x => x.MA_GIA_DAT).ToListAsync();
                // Drops rows with existing or empty codes and reverses the remaining order, as in
                // the usage-object import.
                ListGiaDat = ListGiaDat.Where(x => ListGiaDatDaCo.Contains(x.MA_GIA_DAT) == false && string.IsNullOrEmpty(x.MA_GIA_DAT) == false).Reverse().ToList();
                db.C_GIA_DAT.AddRange(ListGiaDat);
                await db.SaveChangesAsync();
            }
        }
        /// <summary>
        /// Imports execution methods using the same layout, validation and filtering as the land
        /// price import.
        /// </summary>
        [NonAction]
        public async Task ImportPhuongThucThucHien(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_PHUONGTHUC_THUCHIEN> ListPTTH = new List<C_PHUONGTHUC_THUCHIEN>();
            FileInfo newFile = new FileInfo(filePath);
            using (var package = new ExcelPackage(newFile))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                try
                {
                    int row = 2;
                    while (worksheet.Cells[row, 1].Value != null)
                    {
                        try
                        {
                            C_PHUONGTHUC_THUCHIEN ptth = new C_PHUONGTHUC_THUCHIEN();
                            if (worksheet.Cells[row, 1].Value != null && worksheet.Cells[row, 1].Value.ToString().Trim() != "") { ptth.MA_PHUONG_THUC = worksheet.Cells[row, 1].Value.ToString(); } else { worksheet.Cells[row, 3].Value = "Thiếu mã nhom"; row++; continue; }
                            if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "") { ptth.TEN_PHUONG_THUC = worksheet.Cells[row, 2].Value.ToString(); } else { worksheet.Cells[row, 3].Value = "Thiếu tên nhom"; row++; continue; }
                            ptth.TRANG_THAI = 1;
                            ptth.NGUOI_TAO = CurrentUser.UserId;
                            ptth.NGAY_TAO = DateTime.Now;

                            ListPTTH.Add(ptth);
                            worksheet.Cells[row, 3].Value = "Thành công";
                            row++;
                        }
                        catch (Exception ex)
                        {
                            worksheet.Cells[row, 3].Value = "Không thành công" + ex.Message;
                            row++;
                        }
                    }
                    package.Save();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                package.Save();
                // Loads the stored execution-method codes to filter out rows whose codes already
                // exist.
                var ListPTTHDaCo = await db.C_PHUONGTHUC_THUCHIEN.Select(x => x.MA_PHUONG_THUC).ToListAsync();
                ListPTTH = ListPTTH.Where(x => ListPTTHDaCo.Contains(x.MA_PHUONG_THUC) == false && string.IsNullOrEmpty(x.MA_PHUONG_THUC) == false).Reverse().ToList();
                db.C_PHUONGTHUC_THUCHIEN.AddRange(ListPTTH);
                await db.SaveChangesAsync();
            }
        }
        /// <summary>
        /// Imports brands from a template identified by the value "NH" in cell E1. Data rows start
        /// at row 4 and use column 2 for the code, 3 for the name, 4 for the vehicle type and 5 for
        /// an optional note, with status text in column 6.
        /// </summary>
        [NonAction]
        public async Task<string> ImportNhanHieu(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_NHAN_HIEU> ListNhanHieu = new List<C_NHAN_HIEU>();
            FileInfo excel = new FileInfo(filePath);
            // Stored codes are trimmed and lower-cased, so "ABC " and "abc" count as the same
            // code.
            List<string> ListDaCo = await db.C_NHAN_HIEU.Select(x => x.MA_NHAN_HIEU.Trim().ToLower()).ToListAsync();
            // Maps the vehicle-type labels allowed in column 4 to their stored type codes. A
            // lookup succeeds only when the trimmed text matches a key exactly, including case and
            // diacritics.
            Dictionary<string, string> d = new Dictionary<string, string>()
            {
                { "Xe máy","1" },
                {"Ô tô","2" }
            };
            // dongThanhCong counts accepted rows, and tongSoDong counts every row the loop visits,
            // including rejected ones.
            int dongThanhCong = 0;
            int tongSoDong = 0;
            using (ExcelPackage package = new ExcelPackage(excel))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                // Any other value in E1, including an empty cell, leads to the wrong-template
                // exception in the else branch.
                if (worksheet.Cells["E1"].Value != null && worksheet.Cells["E1"].Value.ToString().Trim() == "NH")
                {
                    try
                    {
                        int row = 4;
                        // A row is processed while either its code or its name cell is non-null,
                        // so a row with only a name is still counted and reported as missing its
                        // code.
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_NHAN_HIEU nh = new C_NHAN_HIEU();
                                // An accepted code is added to ListDaCo at once, so a later row in
                                // the same sheet with the same code, in any letter case, is
                                // reported as already existing. This happens before the name and
                                // type checks, so the code stays recorded even if this row fails
                                // those checks.
                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "") { if (ListDaCo.Contains(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()) == false) { nh.MA_NHAN_HIEU = worksheet.Cells[row, 2].Value.ToString().Trim(); ListDaCo.Add(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()); } else { worksheet.Cells[row, 6].Value = "Mã nhãn hiệu đã tồn tại"; row++; continue; } } else { worksheet.Cells[row, 6].Value = "Thiếu mã nhãn hiệu"; row++; continue; }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "") { nh.TEN_NHAN_HIEU = worksheet.Cells[row, 3].Value.ToString().Trim(); } else { worksheet.Cells[row, 6].Value = "Thiếu tên nhãn hiệu"; row++; continue; }
                                if (worksheet.Cells[row, 4].Value != null && worksheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // An unknown label makes the dictionary indexer throw
                                        // KeyNotFoundException. The catch below turns this into an
                                        // invalid-type status for the row.
                                        var loai = d[worksheet.Cells[row, 4].Value.ToString().Trim()];
                                        if (loai == "1" || loai == "2")
                                        {
                                            nh.MA_LOAI_XE = loai;
                                        }
                                    }
                                    catch
                                    {
                                        worksheet.Cells[row, 6].Value = "Loại xe không hợp lệ"; row++; continue;

                                    }

                                }
                                else { worksheet.Cells[row, 6].Value = "Thiếu loại xe"; row++; continue; }
                                // The note is optional and is stored without trimming.
                                if (worksheet.Cells[row, 5].Value != null && worksheet.Cells[row, 5].Value.ToString().Trim() != "") { nh.GHICHU = worksheet.Cells[row, 5].Value.ToString(); }
                                nh.TRANG_THAI = 1;
                                nh.NGUOI_TAO = CurrentUser.UserId;
                                nh.NGAY_TAO = DateTime.Now;
                                ListNhanHieu.Add(nh);
                                dongThanhCong++;
                                worksheet.Cells[row, 6].Value = "Thành công";
                                row++;
                            }
                            catch (Exception ex)
                            {
                                // The exception message is appended to the status text, and the
                                // loop continues with the next row.
                                worksheet.Cells[row, 6].Value = "Không thành công" + ex.Message;
                                row++;
                            }
                        }
                        package.Save();
                    }
                    catch
                    {
                        // Any failure outside the per-row handling is rethrown as a
                        // NullReferenceException with a generic import-failed message, so the
                        // caller cannot see the original exception type.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    package.Save();
                    ListNhanHieu = ListNhanHieu.Where(x => true).ToList();
                    db.C_NHAN_HIEU.AddRange(ListNhanHieu);
                    await db.SaveChangesAsync();
                    // Returns the count as accepted/visited. For example, five visited rows of
                    // which three were accepted give "3/5".
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }
                else
                {
                    // A wrong template raises a NullReferenceException before any row is read, so
                    // nothing is saved to the workbook or the database.
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
                }
            }

        }
        /// <summary>
        /// Imports asset types from a template identified by the value "LTS" in cell C1. Data
        /// starts at row 4, with the code in column 2, the name in column 3 and status text in
        /// column 4, and the method returns the accepted/visited row count.
        /// </summary>
        [NonAction]
        public async Task<string> ImportLoaiTaiSan(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_LOAI_TAI_SAN> ListLoaiTaiSan = new List<C_LOAI_TAI_SAN>();
            List<string> ListLTSDaCo = await db.C_LOAI_TAI_SAN.Select(x => x.MA_LOAI_TAI_SAN).ToListAsync();
            // Null codes are dropped and the rest are lower-cased so that the row check can
            // compare codes without regard to case.
            ListLTSDaCo = ListLTSDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();

            FileInfo newFile = new FileInfo(filePath);
            using (var package = new ExcelPackage(newFile))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                if (worksheet.Cells["C1"].Value != null && worksheet.Cells["C1"].Value.ToString().Trim() == "LTS")
                {
                    try
                    {
                        int row = 4;
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_LOAI_TAI_SAN ptth = new C_LOAI_TAI_SAN();
                                // The trimmed, lower-cased cell value is checked against stored
                                // codes. Unlike the brand import, accepted codes are not added to
                                // ListLTSDaCo, and repeats within the sheet are handled by the
                                // check on ListLoaiTaiSan below.
                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "") { if (ListLTSDaCo.Contains(worksheet.Cells[row, 2].Value.ToString().ToLower().Trim()) == false) { ptth.MA_LOAI_TAI_SAN = worksheet.Cells[row, 2].Value.ToString().Trim(); } else { worksheet.Cells[row, 4].Value = "Mã loại tài sản đã tồn tại"; row++; continue; } } else { worksheet.Cells[row, 4].Value = "Thiếu mã loại tài sản"; row++; continue; }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "") { ptth.TEN_LOAI_TAI_SAN = worksheet.Cells[row, 3].Value.ToString().Trim(); } else { worksheet.Cells[row, 4].Value = "Thiếu tên loại tài sản"; row++; continue; }
                                // Compares codes with trimming and without regard to case, so a
                                // second "ab" after "AB" in the same sheet is rejected and is not
                                // counted as successful.
                                if (!ListLoaiTaiSan.Any(item => item.MA_LOAI_TAI_SAN.ToLower().Trim() == ptth.MA_LOAI_TAI_SAN.ToLower().Trim()))
                                {
                                    ptth.TRANG_THAI = 1;
                                    ptth.NGUOI_TAO = CurrentUser.UserId;
                                    ptth.NGAY_TAO = DateTime.Now;
                                    ListLoaiTaiSan.Add(ptth);
                                    dongThanhCong++;
                                    worksheet.Cells[row, 4].Value = "Thành công";
                                    row++;
                                }
                                else
                                {
                                    // A code repeated within the sheet still advances the row but
                                    // leaves dongThanhCong unchanged.
                                    worksheet.Cells[row, 4].Value = "Trùng mã loại tài sản";
                                    row++;
                                }
                            }
                            catch (Exception ex)
                            {
                                worksheet.Cells[row, 4].Value = "Không thành công" + ex.Message;
                                row++;
                            }
                        }
                        package.Save();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    package.Save();
                    // Filters the collected rows once more against the stored-code list, drops
                    // empty codes, and reverses the order before the rows are added.
                    ListLoaiTaiSan = ListLoaiTaiSan.Where(x => ListLTSDaCo.Contains(x.MA_LOAI_TAI_SAN) == false && string.IsNullOrEmpty(x.MA_LOAI_TAI_SAN) == false).Reverse().ToList();
                    db.C_LOAI_TAI_SAN.AddRange(ListLoaiTaiSan);
                    await db.SaveChangesAsync();
                    // The returned count reflects the rows accepted in the sheet, which is
                    // computed before the database filter above runs.
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }
                else
                {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
                }



            }
        }


    }
}
