/*
 * Reads rows from an Excel workbook with EPPlus and inserts new records into four catalog tables:
 * C_CU_LY, C_LOAI_DUONG, TDG_C_DONVI_YEUCAU and C_MUCDICH_SUDUNG. Each method follows the same
 * path. It loads the existing codes from the database and checks a marker cell in row 1 to confirm
 * the template. It then walks the data rows from row 4, checking the code and name, and writes a
 * status for each row back into the sheet. Finally it saves the workbook in place and inserts
 * every accepted entity with one SaveChangesAsync. The methods share only the controller's
 * Repository and CurrentUser, and each returns "accepted/total" as a string.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public partial class FileController : BaseController
    {
        /// <summary>
        /// Not routed as an HTTP action, so only other controller code can call it, passing the
        /// path of a workbook already on disk. The marker is in E1. Codes are in column B, names in
        /// C and an optional description in D. Each row's status is written to column E.
        /// </summary>
        [NonAction]
        public async Task<String> ImportCuLy(string filePath)
        {
            CSDLGIA2Entities db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_CU_LY> ListCuLy = new List<C_CU_LY>();
            System.IO.FileInfo excel = new System.IO.FileInfo(filePath);
            // Existing codes are trimmed and lowercased. File cells get the same treatment below,
            // so matching ignores case and surrounding spaces.
            List<string> ListCuLyDaCo = await db.C_CU_LY.Select(x => x.MA_CU_LY.Trim().ToLower()).ToListAsync();

            int dongThanhCong = 0;
            int tongSoDong = 0;
            using (var PackageExcel = new ExcelPackage(excel))
            {
                // The sheet is taken by index 1 of the workbook's worksheet collection; any other
                // sheets are not read.
                var worksheet = PackageExcel.Workbook.Worksheets[1];
                if (worksheet.Cells["E1"].Value != null && worksheet.Cells["E1"].Value.ToString().Trim() == "DMCL")
                {
                    try
                    {

                        int row = 4;
                        // A row is handled while column B or column C holds any value. The first
                        // row with both empty ends the loop, so rows after it are not read.
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            // Every row reached counts toward the total, including rows rejected
                            // below. The total therefore means rows read, not rows saved.
                            tongSoDong++;
                            try
                            {
                                C_CU_LY CuLy = new C_CU_LY();
                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    if (!ListCuLyDaCo.Contains(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                    {
                                        CuLy.MA_CU_LY = worksheet.Cells[row, 2].Value.ToString().Trim();
                                        // The new code is added to the lowercased list here. A
                                        // later row in the same file with "CL01" and then "cl01 "
                                        // therefore takes the already-exists branch, and those two
                                        // rows give "1/2".
                                        ListCuLyDaCo.Add(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower());
                                    }
                                    else
                                    {
                                        // Each rejection writes its reason into the status column,
                                        // moves to the next row and skips the rest. The entity is
                                        // not added and dongThanhCong does not change.
                                        worksheet.Cells[row, 5].Value = "Mã cự ly đã tồn tại";
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    worksheet.Cells[row, 5].Value = "Thiếu mã cự ly";
                                    row++;
                                    continue;
                                }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    CuLy.TEN_CU_LY = worksheet.Cells[row, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[row, 5].Value = "Thiếu tên cự ly";
                                    row++;
                                    continue;
                                }
                                if (worksheet.Cells[row, 4].Value != null && worksheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    // Emptiness is tested on the trimmed text, but the description
                                    // is stored as the raw cell text.
                                    CuLy.MO_TA = worksheet.Cells[row, 4].Value.ToString();
                                }
                                // Each accepted row starts with TRANG_THAI 1, the current user's
                                // id taken from the base controller, and the server's local time.
                                CuLy.TRANG_THAI = 1;
                                CuLy.NGUOI_TAO = CurrentUser.UserId;
                                CuLy.NGAY_TAO = DateTime.Now;
                                ListCuLy.Add(CuLy);
                                dongThanhCong++;
                                worksheet.Cells[row, 5].Value = "Thành công";
                                row++;
                            }
                            catch (Exception ex)
                            {
                                // An unexpected error on one row is written, with its message,
                                // into that row's status cell. The row index still advances, so
                                // the loop goes on to the next row instead of stopping.
                                worksheet.Cells[row, 5].Value = "Không thành công" + ex.Message;
                                row++;
                            }
                        }
                        // Writes the status column back into the file at filePath before anything
                        // reaches the database.
                        PackageExcel.Save();
                    }
                    catch
                    {
                        // Only errors that escape the per-row handling reach here, such as a
                        // failed workbook save. They are replaced by a NullReferenceException
                        // carrying a user-facing message, and no rows are inserted.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    PackageExcel.Save();

                    // Where(x => true) keeps every entity. Reverse makes them go in from the last
                    // accepted row to the first.
                    ListCuLy = ListCuLy.Where(x => true).Reverse().ToList();
                    db.C_CU_LY.AddRange(ListCuLy);
                    // All accepted rows are inserted by one SaveChangesAsync, which Entity
                    // Framework runs as a single transaction. If it fails, no rows are inserted,
                    // but the already-saved workbook still shows each row's status.
                    await db.SaveChangesAsync();
                    // For example, 10 rows read with 2 rejections gives "8/10".
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();

                }
                else
                {
                    // Raised when the marker cell is empty or holds other text, before any row is
                    // read or the file is changed.
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu"); ;
                }
            }
        }

        /// <summary>
        /// Same flow for C_LOAI_DUONG, with the marker in C1, the code in column B and the name in
        /// C. There is no description column, so each row's status goes to column D.
        /// </summary>
        [NonAction]
        public async Task<String> ImportLoaiDuong(string filePath)
        {
            CSDLGIA2Entities db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_LOAI_DUONG> ListLoaiDuong = new List<C_LOAI_DUONG>();
            // The existing codes are loaded as stored, without trimming.
            List<string> ListLDDaCo = await db.C_LOAI_DUONG.Select(x => x.MA_LOAI_DUONG).ToListAsync();
            // Null codes are dropped and the rest lowercased in memory. During the loop this list
            // is only read; in-file duplicates are handled further down.
            ListLDDaCo = ListLDDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();

            System.IO.FileInfo excel = new System.IO.FileInfo(filePath);
            using (var PackageExcel = new ExcelPackage(excel))
            {
                var worksheet = PackageExcel.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                if (worksheet.Cells["C1"].Value != null && worksheet.Cells["C1"].Value.ToString().Trim() == "DMLD")
                {
                    try
                    {
                        int row = 4;
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_LOAI_DUONG LoaiDuong = new C_LOAI_DUONG();
                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    // The cell text is lowercased, then trimmed, before being
                                    // looked up among the stored codes.
                                    if (!ListLDDaCo.Contains(worksheet.Cells[row, 2].Value.ToString().ToLower().Trim()))
                                    {
                                        LoaiDuong.MA_LOAI_DUONG = worksheet.Cells[row, 2].Value.ToString().Trim();
                                    }
                                    else
                                    {
                                        worksheet.Cells[row, 4].Value = "Mã loại đường đã tồn tại";
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    worksheet.Cells[row, 4].Value = "Thiếu mã loại đường";
                                    row++;
                                    continue;
                                }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    LoaiDuong.TEN_LOAI_DUONG = worksheet.Cells[row, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[row, 4].Value = "Thiếu tên loại đường";
                                    row++;
                                    continue;
                                }
                                // In-file duplicates are caught by comparing against entities
                                // already accepted, ignoring case and spaces. Such a row counts
                                // toward the total and gets a duplicate-code status instead of the
                                // already-exists one.
                                if (!(ListLoaiDuong.Any(item => item.MA_LOAI_DUONG.ToLower().Trim() == LoaiDuong.MA_LOAI_DUONG.ToLower().Trim())))
                                {
                                    LoaiDuong.TRANG_THAI = 1;
                                    LoaiDuong.NGUOI_TAO = CurrentUser.UserId;
                                    LoaiDuong.NGAY_TAO = DateTime.Now;
                                    ListLoaiDuong.Add(LoaiDuong);
                                    dongThanhCong++;
                                    worksheet.Cells[row, 4].Value = "Thành công";
                                }
                                else
                                {
                                    worksheet.Cells[row, 4].Value = "Trùng mã loại đường";
                                }
                                // The row index advances on both branches here, because neither
                                // branch uses continue.
                                row++;
                            }
                            catch (Exception ex)
                            {
                                // A failing row is written with its error message into column D,
                                // and the loop continues.
                                worksheet.Cells[row, 4].Value = "Không thành công" + ex.Message;
                                row++;
                            }
                        }
                        PackageExcel.Save();
                    }
                    catch (Exception ex)
                    {
                        // Rethrows whatever escaped the per-row handling, without wrapping it in
                        // the user-facing message the other imports use.
                        throw ex;
                    }
                    PackageExcel.Save();
                    // The final filter keeps entities whose code is non-empty and is not found,
                    // exactly as written, in the lowercased existing list. It then reverses them
                    // so they go in from the last accepted row to the first.
                    ListLoaiDuong = ListLoaiDuong.Where(x => !ListLDDaCo.Contains(x.MA_LOAI_DUONG) && !string.IsNullOrEmpty(x.MA_LOAI_DUONG)).Reverse().ToList();
                    db.C_LOAI_DUONG.AddRange(ListLoaiDuong);
                    // One SaveChangesAsync inserts every remaining entity after the workbook has
                    // already been saved.
                    await db.SaveChangesAsync();
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();

                }
                else
                {
                    // Raised when C1 does not hold the expected marker; the workbook and database
                    // stay untouched.
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu"); ;
                }
            }
        }

        /// <summary>
        /// Same flow as ImportLoaiDuong, but for TDG_C_DONVI_YEUCAU. The marker is in C1, the code
        /// in column B and the name in C, with each row's status written to column D. The audit
        /// fields here are TRANGTHAI, NGUOITAO_ID and NGAYTAO.
        /// </summary>
        [NonAction]
        public async Task<String> ImportDonViYeuCauTDG(string filePath)
        {
            CSDLGIA2Entities db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<TDG_C_DONVI_YEUCAU> ListDonViYeuCauTDG = new List<TDG_C_DONVI_YEUCAU>();
            System.IO.FileInfo excel = new System.IO.FileInfo(filePath);
            List<string> ListDVYCDaCo = await db.TDG_C_DONVI_YEUCAU.Select(x => x.MA_DONVI_YEUCAU).ToListAsync();
            // Null codes are removed and the rest lowercased, so lookups below match regardless of
            // case.
            ListDVYCDaCo = ListDVYCDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();
            using (var PackageExcel = new ExcelPackage(excel))
            {
                var worksheet = PackageExcel.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                if (worksheet.Cells["C1"].Value != null && worksheet.Cells["C1"].Value.ToString().Trim() == "DVYCTDG")
                {
                    try
                    {
                        int row = 4;
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                TDG_C_DONVI_YEUCAU DonViYeuCauTDG = new TDG_C_DONVI_YEUCAU();
                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    // The cell text is lowercased and trimmed before being
                                    // compared with the stored codes.
                                    if (!ListDVYCDaCo.Contains(worksheet.Cells[row, 2].Value.ToString().ToLower().Trim()))
                                    {
                                        DonViYeuCauTDG.MA_DONVI_YEUCAU = worksheet.Cells[row, 2].Value.ToString().Trim();
                                    }
                                    else
                                    {
                                        worksheet.Cells[row, 4].Value = "Mã đơn vị yêu cầu thẩm định giá đã tồn tại";
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    worksheet.Cells[row, 4].Value = "Thiếu mã đơn vị yêu cầu thẩm định giá";
                                    row++;
                                    continue;
                                }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    DonViYeuCauTDG.TEN_DONVI_YEUCAU = worksheet.Cells[row, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[row, 4].Value = "Thiếu tên đơn vị yêu cầu thẩm định giá";
                                    row++;
                                    continue;
                                }
                                // A second row in the file with the same code, e.g. "DV1" then "
                                // dv1", gets the duplicate status. It counts in the total but not
                                // in dongThanhCong.
                                if (!ListDonViYeuCauTDG.Any(item => item.MA_DONVI_YEUCAU.ToLower().Trim() == DonViYeuCauTDG.MA_DONVI_YEUCAU.ToLower().Trim()))
                                {
                                    DonViYeuCauTDG.TRANGTHAI = 1;
                                    DonViYeuCauTDG.NGUOITAO_ID = CurrentUser.UserId;
                                    DonViYeuCauTDG.NGAYTAO = DateTime.Now;
                                    ListDonViYeuCauTDG.Add(DonViYeuCauTDG);
                                    worksheet.Cells[row, 4].Value = "Thành công";
                                    dongThanhCong++;
                                }
                                else
                                {
                                    worksheet.Cells[row, 4].Value = "Trùng mã đơn vị yêu cầu thẩm định giá";
                                }
                                row++;
                            }
                            catch (Exception ex)
                            {
                                // An error on one row is recorded in its status cell and the loop
                                // carries on with the next row.
                                worksheet.Cells[row, 4].Value = "Không thành công" + ex.Message;
                                row++;
                            }
                        }
                        PackageExcel.Save();
                    }
                    catch
                    {
                        // Errors escaping the loop are replaced by a NullReferenceException with a
                        // generic message, and nothing is inserted.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    PackageExcel.Save();
                    // Keeps non-empty codes that are not found as written in the lowercased
                    // existing list, then reverses the order so they are inserted from the last
                    // accepted row to the first.
                    ListDonViYeuCauTDG = ListDonViYeuCauTDG.Where(x => !ListDVYCDaCo.Contains(x.MA_DONVI_YEUCAU) && !string.IsNullOrEmpty(x.MA_DONVI_YEUCAU)).Reverse().ToList();
                    db.TDG_C_DONVI_YEUCAU.AddRange(ListDonViYeuCauTDG);
                    await db.SaveChangesAsync();
                    // Returns accepted over rows read; e.g. 5 rows with one missing name gives
                    // "4/5".
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();

                }
                else
                {
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu"); ;
                }
            }
        }

        /// <summary>
        /// Same flow as ImportCuLy, but for C_MUCDICH_SUDUNG. The marker is in E1, the code in
        /// column B, the name in C and an optional description in D, with each row's status written
        /// to column E.
        /// </summary>
        [NonAction]
        public async Task<String> ImportMucDichSuDung(string filePath)
        {
            CSDLGIA2Entities db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_MUCDICH_SUDUNG> ListMucDichSuDung = new List<C_MUCDICH_SUDUNG>();
            System.IO.FileInfo excel = new System.IO.FileInfo(filePath);
            // Existing codes are trimmed and lowercased so they compare directly with the
            // normalized cell text below.
            List<string> ListMDSDDaCo = await db.C_MUCDICH_SUDUNG.Select(x => x.MA_MUCDICH.Trim().ToLower()).ToListAsync();
            using (var PackageExcel = new ExcelPackage(excel))
            {
                var worksheet = PackageExcel.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                if (worksheet.Cells["E1"].Value != null && worksheet.Cells["E1"].Value.ToString().Trim() == "MDSD")
                {

                    try
                    {
                        int row = 4;
                        while (worksheet.Cells[row, 2].Value != null || worksheet.Cells[row, 3].Value != null)
                        {
                            tongSoDong++;
                            try
                            {
                                C_MUCDICH_SUDUNG MucDichSuDung = new C_MUCDICH_SUDUNG();
                                if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                                {
                                    if (!ListMDSDDaCo.Contains(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                    {
                                        MucDichSuDung.MA_MUCDICH = worksheet.Cells[row, 2].Value.ToString().Trim();
                                        // Adding the new code makes later rows in this file with
                                        // the same code, in any case, take the already-exists
                                        // branch.
                                        ListMDSDDaCo.Add(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower());
                                    }
                                    else
                                    {
                                        worksheet.Cells[row, 5].Value = "Mã mục đích sử dụng đã tồn tại";
                                        row++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    worksheet.Cells[row, 5].Value = "Thiếu mã mục đích sử dụng";
                                    row++;
                                    continue;
                                }
                                if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                                {
                                    MucDichSuDung.TEN_MUCDICH = worksheet.Cells[row, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[row, 5].Value = "Thiếu tên mục đích sử dụng";
                                    row++;
                                    continue;
                                }
                                if (worksheet.Cells[row, 4].Value != null && worksheet.Cells[row, 4].Value.ToString().Trim() != "")
                                {
                                    // The check uses trimmed text, but the raw cell text is
                                    // stored.
                                    MucDichSuDung.MO_TA = worksheet.Cells[row, 4].Value.ToString();
                                }
                                // Accepted rows get TRANGTHAI 1, the current user's id and the
                                // server's local time.
                                MucDichSuDung.TRANGTHAI = 1;
                                MucDichSuDung.NGUOITAO_ID = CurrentUser.UserId;
                                MucDichSuDung.NGAYTAO = DateTime.Now;
                                ListMucDichSuDung.Add(MucDichSuDung);
                                dongThanhCong++;
                                worksheet.Cells[row, 5].Value = "Thành công";
                                row++;
                            }
                            catch (Exception ex)
                            {
                                // A row-level error is written with its message into column E, and
                                // processing moves on to the next row.
                                worksheet.Cells[row, 5].Value = "Không thành công" + ex.Message;
                                row++;
                            }
                        }
                        PackageExcel.Save();
                    }
                    catch
                    {
                        // Any error escaping the loop becomes a NullReferenceException with a
                        // user-facing message before any rows are inserted.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                }
                else
                {
                    // The template check fails here, so nothing below runs.
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu"); ;
                }
                // Reached only when the marker matched, because the else branch throws. The
                // workbook is saved again, then the accepted rows are added in reverse order and
                // inserted with one SaveChangesAsync.
                PackageExcel.Save();
                ListMucDichSuDung = ListMucDichSuDung.Where(x => true).Reverse().ToList();
                db.C_MUCDICH_SUDUNG.AddRange(ListMucDichSuDung);
                await db.SaveChangesAsync();
                // The result reads accepted over rows read, e.g. "3/4" when one row was a
                // duplicate.
                return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
            }
        }


    }
}
