/*
 * Reads rows from the first worksheet of an Excel workbook and inserts them as new records into
 * four reference tables. Every method opens the file with EPPlus and walks rows from a fixed start
 * row until the key columns go blank. It writes a per-row status text into a result column and
 * saves the workbook back to the same path. Only then does it add the accepted entities, in
 * reverse sheet order, to the Entity Framework context and commit them with one SaveChangesAsync.
 * Three of the four methods first require a marker cell in row 1 and return a count string;
 * ImportNhomDat has no marker check and returns nothing.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.UI.WebControls;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public partial class FileController : BaseController
    {
        /// <summary>
        /// Hidden from Web API routing by NonAction, so it runs only when called from other
        /// controller code. Rows start at row 4: column B is the code, C the name, D an optional
        /// description, and E receives the status text.
        /// </summary>
        [NonAction]
        public async Task<string> ImportDinhMucSuDung(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_DINHMUC_SUDUNG> ListDinhMucSuDung = new List<C_DINHMUC_SUDUNG>();
            FileInfo excel = new FileInfo(filePath);
            // Existing codes are loaded once, trimmed and lower-cased, so duplicate checks ignore
            // case and surrounding spaces; accepted codes from this sheet are appended later,
            // which also rejects repeats inside the file.
            List<string> checkdoithi = await db.C_DINHMUC_SUDUNG.Select(x => x.MA_DINHMUC.Trim().ToLower()).ToListAsync();
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.First();
                int dongThanhCong = 0;
                int tongSoDong = 0;
                // Cell E1 must hold the marker text "DMSD"; any other workbook is rejected before
                // a row is read or the database is touched.
                if (workSheet.Cells["E1"].Value != null && workSheet.Cells["E1"].Value.ToString().Trim() == "DMSD")
                {
                    try
                    {
                        int row = 4;
                        // The loop ends at the first row where both B and C are empty, so a blank
                        // row in the middle cuts off everything below it; tongSoDong counts every
                        // row visited, including rejected ones.
                        while (workSheet.Cells[row, 2].Value != null || workSheet.Cells[row, 3].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_DINHMUC_SUDUNG city = new C_DINHMUC_SUDUNG();
                                if (workSheet.Cells[row, 2].Value != null && workSheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    // A row is rejected if its code already exists. For example,
                                    // with "ABC" in the table, a cell holding " abc " is trimmed
                                    // and lower-cased to "abc" and gets the duplicate message.
                                    if (!checkdoithi.Contains(workSheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                    {
                                        city.MA_DINHMUC = workSheet.Cells[row, 2].Value.ToString().Trim();
                                        // The code is reserved as soon as it passes, before the
                                        // name is checked, so a row later rejected for a missing
                                        // name still blocks the same code in later rows.
                                        checkdoithi.Add(workSheet.Cells[row, 2].Value.ToString().Trim().ToLower());
                                    }
                                    else
                                    {
                                        workSheet.Cells[row, 5].Value = "Mã định mức sử dụng đã tồn tại";
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    workSheet.Cells[row, 5].Value = "Thiếu mã định mức sử dụng";
                                    row++;
                                    continue;
                                }
                                // Each failed check writes its own message to column E, advances
                                // the row and skips the remaining checks, so a row shows only its
                                // first problem.
                                if (workSheet.Cells[row, 3].Value != null && workSheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    city.TEN_DINHMUC = workSheet.Cells[row, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    workSheet.Cells[row, 5].Value = "Thiếu tên định mức sử dụng";
                                    row++;
                                    continue;
                                }
                                // The description is optional and, unlike code and name, is stored
                                // untrimmed.
                                if (workSheet.Cells[row, 4].Value != null && workSheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    city.MO_TA = workSheet.Cells[row, 4].Value.ToString();
                                }

                                // New records are created with status 1 and stamped with the
                                // current user's id and local time.
                                city.TRANGTHAI = 1;
                                city.NGUOITAO_ID = CurrentUser.UserId;
                                city.NGAYTAO = DateTime.Now;
                                dongThanhCong++;
                                ListDinhMucSuDung.Add(city);
                                workSheet.Cells[row, 5].Value = "Thành công" + "";
                                row++;
                            }
                            catch(Exception ex)
                            {
                                // An unexpected error in one row is written to column E with the
                                // exception message appended, and the loop moves on to the next
                                // row.
                                workSheet.Cells[row, 5].Value = "Không thành công" + ex.Message;
                                row++;
                            }
                        }
                        // Saving writes the status column back to the file at filePath, so the
                        // caller can read per-row results from the same file.
                        excelPackage.Save();
                    }
                    catch
                    {
                        // Any failure outside the per-row handler, including the save, is replaced
                        // by a generic message, and nothing is written to the database.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }

                }
                else
                {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
                }
                excelPackage.Save();
                // Where keeps every element, so this only reverses the list: the last valid sheet
                // row is added first.
                ListDinhMucSuDung = ListDinhMucSuDung.Where(x => true == true).Reverse().ToList();
                db.C_DINHMUC_SUDUNG.AddRange(ListDinhMucSuDung);
                // The database commit happens after the workbook is saved, so if it throws, the
                // file already shows success for rows that were not stored.
                await db.SaveChangesAsync();
                // Returns successful rows over rows visited, e.g. 8 of 10 rows accepted gives
                // "8/10".
                return dongThanhCong + "/" + tongSoDong;
            }
        }

        /// <summary>
        /// Imports land groups from row 2 down: column A is the code, B the name, and C receives
        /// the status. The loop stops at the first empty A cell.
        /// </summary>
        [NonAction]
        public async Task ImportNhomDat(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<DAT_C_NHOM> ListLoaiDoThi = new List<DAT_C_NHOM>();
            List<string> ListNhomDatDaCo = new List<string>();
            FileInfo excel = new FileInfo(filePath);
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.First();

                try
                {
                    int row = 2;
                    while (workSheet.Cells[row, 1].Value != null)
                    {
                        try
                        {
                            DAT_C_NHOM node = new DAT_C_NHOM();
                            // The loop condition already guarantees A is not null here, so this
                            // branch rejects only cells that are blank after trimming.
                            if (workSheet.Cells[row, 1].Value != null && workSheet.Cells[row, 1].Value.ToString().Trim() != "")
                            {
                                // Code and name are stored untrimmed, and this method does no
                                // duplicate check while reading rows.
                                node.MA_NHOM = workSheet.Cells[row, 1].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[row, 3].Value = "Thiếu mã nhom";
                                row++;
                                continue;
                            }
                            if (workSheet.Cells[row, 2].Value != null &&workSheet.Cells[row, 2].Value.ToString().Trim() != "")
                            {
                                node.TEN_NHOM = workSheet.Cells[row, 2].Value.ToString();
                            }
                            else
                            {
                                workSheet.Cells[row, 3].Value = "Thiếu tên nhom";
                                row++;
                                continue;
                            }
                           
                            node.TRANGTHAI = 1;
                            node.NGUOITAO_ID = CurrentUser.UserId;
                            node.NGAYTAO = DateTime.Now;
                            ListLoaiDoThi.Add(node);
                            // Success is marked before existing codes are filtered out, so a row
                            // later dropped as a duplicate still shows success in column C.
                            workSheet.Cells[row, 3].Value = "Thành công" + "";
                            row++;
                        }
                        catch (System.Exception ex)
                        {
                            workSheet.Cells[row, 3].Value = "Không thành công" + ex.Message;
                            row++;
                        }
                    }
                    excelPackage.Save();
                }
                catch (System.Exception ex)
                {
                    // Errors from reading or saving propagate to the caller, and no records are
                    // added.
                    throw ex;
                }
                excelPackage.Save();
                List<string> ListNhomDatDaCoea = new List<string>();
                // Existing codes are fetched only after the sheet is processed and are compared
                // exactly, without trimming or case folding.
                ListNhomDatDaCoea = await db.DAT_C_NHOM.Select(x => x.MA_NHOM).ToListAsync();
                ListNhomDatDaCo = ListNhomDatDaCoea;
                // Drops rows whose code already exists in the table or is empty, then reverses the
                // order. Codes repeated inside the same sheet are all kept, because the filter
                // only checks the table.
                ListLoaiDoThi = ListLoaiDoThi.Where(x => !ListNhomDatDaCo.Contains(x.MA_NHOM) && !string.IsNullOrEmpty(x.MA_NHOM)).ToList().Reverse<DAT_C_NHOM>().ToList(); ;
                db.DAT_C_NHOM.AddRange(ListLoaiDoThi);
                await db.SaveChangesAsync();
            }
        }

        
        /// <summary>
        /// Imports goods records from row 5. Column B is the name, C the category, D the unit, and
        /// H the status. Codes are not read from the sheet; each is generated from a running
        /// number.
        /// </summary>
        [NonAction]
        public async Task<string> ImportHangHoaDichVu(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_HANG_HOA_DK_KK> ListHangHoaDichVu = new List<C_HANG_HOA_DK_KK>();
            FileInfo excel = new FileInfo(filePath);
            // Existing goods codes are loaded trimmed and lower-cased; generated numbers are
            // checked against this list.
            List<string> checkdoithi = await (db.C_HANG_HOA_DK_KK.Select(x => x.MA_HANG_HOA.Trim().ToLower())).ToListAsync();
            // Only active categories (status 1) are accepted, and they are compared by trimmed
            // code.
            List<string> checkdoithi2 = Repository.Filter<C_LOAI_HANG_HOA_DK_KK>(x => x.TRANG_THAI == 1).Select(x => x.MA_LOAI_HANG_HOA.Trim()).ToList<string>();
            // The counter starts from the code of the record with the highest ID. If there is no
            // record, "0" is parsed and numbering starts at 1. If that code is not a number, check
            // is false and every row gets the missing-code message.
            bool check = int.TryParse(Repository.Filter<C_HANG_HOA_DK_KK>().OrderByDescending(x => x.ID).FirstOrDefault()?.MA_HANG_HOA ?? "0", out int i);
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.First();
                int dongThanhCong = 0;
                int tongSoDong = 0;
                string nguyenNhanLoi = "";
                List<string> listLoi = new List<string>();
                // The marker for this template is in D1, not E1.
                if (workSheet.Cells["D1"].Value != null && workSheet.Cells["D1"].Value.ToString().Trim() == "HHDV")
                {
                    try
                    {
                        int row = 5;
                        while (workSheet.Cells[row, 2].Value != null || workSheet.Cells[row, 3].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_HANG_HOA_DK_KK city = new C_HANG_HOA_DK_KK();
                                // The counter moves up once for each row that reaches this point,
                                // so a row rejected later for a missing name, category or unit
                                // still uses a number and leaves a gap.
                                if (check == true)
                                {
                                    i++;
                                    // Compares the bare number with existing codes. For example, a
                                    // last code "012" parses to 12, the next row gets i = 13, "13"
                                    // is looked up, and the stored code is '0' + "13" = "013".
                                    if (!checkdoithi.Contains(i.ToString().Trim().ToLower()))
                                    {
                                        city.MA_HANG_HOA = '0' + i.ToString().Trim();
                                    }
                                    else
                                    {
                                        workSheet.Cells[row, 8].Value = "Mã hàng hóa đã tồn tại ";
                                        listLoi.Add("Mã hàng hóa đã tồn tại ");
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    // This branch is hit for every row when the starting code did
                                    // not parse, because check never changes inside the loop.
                                    workSheet.Cells[row, 8].Value = "Thiếu mã hàng hoá ";
                                    listLoi.Add("Thiếu mã hàng hoá ");

                                    row++;
                                    continue;
                                }
                                if (workSheet.Cells[row, 2].Value != null && workSheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    city.TEN_HANG_HOA = workSheet.Cells[row, 2].Value.ToString().Trim();
                                }
                                else
                                {
                                    workSheet.Cells[row, 8].Value = "Thiếu tên hàng hoá ";
                                    listLoi.Add("Thiếu tên hàng hoá ");
                                    row++;
                                    continue;
                                }
                                if (workSheet.Cells[row, 3].Value != null && workSheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    // Category cells are read up to the first '-', so "LH01-Rice"
                                    // yields "LH01". That part is not trimmed before the lookup.
                                    string[] parts = workSheet.Cells[row, 3].Value.ToString().Split('-');
                                    // If the category is present but not an active code, the field
                                    // stays unset and the row still counts as a success.
                                    if (checkdoithi2.Contains(parts[0]))
                                    {
                                        city.MA_LOAI_HANG_HOA = parts[0];
                                    }
                                }
                                else
                                {
                                    workSheet.Cells[row, 8].Value = "Thiếu mã loại hàng hoá ";
                                    listLoi.Add("Thiếu mã loại hàng hoá ");
                                    row++;
                                    continue;
                                }
                                // The unit cell is parsed the same way, taking the number before
                                // the first '-'.
                                if (workSheet.Cells[row, 4].Value != null && workSheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] parts = workSheet.Cells[row, 4].Value.ToString().Split('-');
                                        // If the part before '-' is not an integer, the error is
                                        // swallowed and DON_VI_TINH_ID keeps its default value,
                                        // yet the row is still accepted.
                                        city.DON_VI_TINH_ID = Convert.ToInt32(parts[0]);
                                    }
                                    catch
                                    {

                                    }
                                }
                                else
                                {
                                    workSheet.Cells[row, 8].Value = "Thiếu đơn vị ";
                                    listLoi.Add("Thiếu đơn vị ");

                                    row++;
                                    continue;
                                }


                                // Records the bare number only after all checks pass, so later
                                // rows in the same import cannot take it.
                                checkdoithi.Add(i.ToString().Trim().ToLower());
                                city.TRANG_THAI = 1;
                                city.NGUOI_TAO = CurrentUser.UserId;
                                city.NGAY_TAO = DateTime.Now;
                                ListHangHoaDichVu.Add(city);
                                dongThanhCong++;
                                workSheet.Cells[row, 8].Value = "Thành công" + "";

                                row++;
                            }
                            catch (Exception ex)
                            {
                                // The exception message is appended to the failure text in column
                                // H, and the row is not counted as a success.
                                workSheet.Cells[row, 8].Value = "Không thành công" + ex.Message;
                                row++;
                            }
                        }
                        excelPackage.Save();
                    }
                    catch
                    {
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    // Builds a summary of distinct reasons from listLoi, each followed by '-'. The
                    // missing-code reason is collected but never added here.
                    if (listLoi.Contains("Mã hàng hóa đã tồn tại "))
                    {
                        nguyenNhanLoi += "Mã hàng hóa đã tồn tại" + "-";
                    }
                    if (listLoi.Contains("Thiếu mã loại hàng hoá "))
                    {
                        nguyenNhanLoi += "Thiếu mã loại hàng hoá" + "-";
                    }
                    if (listLoi.Contains("Thiếu tên hàng hoá "))
                    {
                        nguyenNhanLoi += "Thiếu tên hàng hoá" + "-";
                    }

                    if (listLoi.Contains("Thiếu đơn vị "))
                    {
                        nguyenNhanLoi += "Thiếu đơn vị" + "-";
                    }

                    excelPackage.Save();

                    // Where keeps every element, so this only reverses the list before it is added
                    // to the context.
                    ListHangHoaDichVu = ListHangHoaDichVu.Where(x => true == true).Reverse().ToList();
                    db.C_HANG_HOA_DK_KK.AddRange(ListHangHoaDichVu);
                    await db.SaveChangesAsync();
                    // The result is "failed#succeeded/total" followed by a record-count text. For
                    // example, 10 rows with 7 accepted gives "3#7/10", plus the reasons when any
                    // row failed.
                    if (dongThanhCong != tongSoDong)
                    {
                        return tongSoDong - dongThanhCong + "#" + dongThanhCong + "/" + tongSoDong + "bản ghi. Nguyên nhân: " + nguyenNhanLoi;
                    }
                    else
                    {
                        return tongSoDong - dongThanhCong + "#" + dongThanhCong + "/" + tongSoDong + "bản ghi.";
                    }

                }
                else
                {
                    // A workbook without the "HHDV" marker in D1 is rejected before any row is
                    // read.
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
                }
            }
        }




        /// <summary>
        /// Imports a second goods table using the same "HHDV" marker but in cell E1, from row 5.
        /// Column B is the code, C the name, D the price classification, E the status, and F
        /// receives the result.
        /// </summary>
        [NonAction]
        public async Task<string> ImportHangHoaDichVuNNDG(string filePath)
        {
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_HANG_HOA_NN_DG> ListHangHoaDichVu = new List<C_HANG_HOA_NN_DG>();
            FileInfo excel = new FileInfo(filePath);
            // Existing codes are trimmed and lower-cased for case-insensitive duplicate checks.
            // Accepted codes are appended as rows pass the code check.
            List<string> checkdoithi = await (db.C_HANG_HOA_NN_DG.Select(x => x.MA_HANG_HOA.Trim().ToLower())).ToListAsync();
            // Only active price classifications (status 1) are accepted, compared by trimmed code.
            List<string> checkdoithi2 = Repository.Filter<C_PHAN_LOAI_GIA>(x => x.TRANG_THAI == 1).Select(x => x.MA_PHAN_LOAI_GIA.Trim()).ToList<string>();
            using (ExcelPackage excelPackage = new ExcelPackage(excel))
            {
                ExcelWorksheet workSheet = excelPackage.Workbook.Worksheets.First();
                int dongThanhCong = 0;
                int tongSoDong = 0;
                if (workSheet.Cells["E1"].Value != null && workSheet.Cells["E1"].Value.ToString().Trim() == "HHDV")
                {
                    try
                    {
                        int row = 5;
                        while (workSheet.Cells[row, 2].Value != null || workSheet.Cells[row, 3].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_HANG_HOA_NN_DG city = new C_HANG_HOA_NN_DG();
                                if (workSheet.Cells[row, 2].Value != null && workSheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    if (!checkdoithi.Contains(workSheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                    {
                                        city.MA_HANG_HOA = workSheet.Cells[row, 2].Value.ToString().Trim();
                                        checkdoithi.Add(workSheet.Cells[row, 2].Value.ToString().Trim().ToLower());
                                    }
                                    else
                                    {
                                        workSheet.Cells[row, 6].Value = "Mã hàng hóa đã tồn tại ";
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    workSheet.Cells[row, 6].Value = "Thiếu mã hàng hoá ";
                                    row++;
                                    continue;
                                }
                                if (workSheet.Cells[row, 3].Value != null && workSheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    city.TEN_HANG_HOA = workSheet.Cells[row, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    workSheet.Cells[row, 6].Value = "Thiếu tên hàng hoá ";
                                    row++;
                                    continue;
                                }
                                if (workSheet.Cells[row, 4].Value != null && workSheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    string[] parts = workSheet.Cells[row, 4].Value.ToString().Split('-');
                                    // As in ImportHangHoaDichVu, only the text before the first
                                    // '-' is matched. An unknown classification leaves the field
                                    // unset without rejecting the row.
                                    if (checkdoithi2.Contains(parts[0]))
                                    {
                                        city.MA_PHAN_LOAI_GIA = parts[0];
                                    }
                                }
                                else
                                {
                                    workSheet.Cells[row, 6].Value = "Thiếu mã phân loại giá ";
                                    row++;
                                    continue;
                                }
                                if (workSheet.Cells[row, 5].Value != null && workSheet.Cells[row, 5].Value.ToString().Trim() != "")
                                {
                                    // Status becomes 0 only when the trimmed cell exactly equals
                                    // "Khoá"; any other non-empty text gives 1.
                                    city.TRANG_THAI = (workSheet.Cells[row, 5].Value.ToString().Trim() == "Khoá") ? 0 : 1;
                                }
                                else
                                {
                                    workSheet.Cells[row, 6].Value = "Thiếu trạng thái ";
                                    row++;
                                    continue;
                                }
                                city.NGUOI_TAO = CurrentUser.UserId;
                                city.NGAY_TAO = DateTime.Now;
                                dongThanhCong++;
                                ListHangHoaDichVu.Add(city);
                                workSheet.Cells[row, 6].Value = "Thành công" + "";
                                row++;
                            }
                            catch (Exception ex)
                            {
                                workSheet.Cells[row, 6].Value = "Không thành công" + ex.Message;
                                row++;
                            }
                        }
                        excelPackage.Save();
                    }
                    catch
                    {
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }

                    excelPackage.Save();

                    // Reverses the accepted rows so that the last sheet row is added first, then
                    // commits them in one save.
                    ListHangHoaDichVu = ListHangHoaDichVu.Where(x => true == true).Reverse().ToList();
                    db.C_HANG_HOA_NN_DG.AddRange(ListHangHoaDichVu);
                    await db.SaveChangesAsync();
                    // Returns successes over rows visited, in the same "8/10" form as
                    // ImportDinhMucSuDung.
                    return dongThanhCong + "/" + tongSoDong;
                }
                else
                {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
                }
            }
        }


    }
}
