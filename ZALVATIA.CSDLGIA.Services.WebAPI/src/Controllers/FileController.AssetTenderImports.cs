/*
 * Imports catalog rows from uploaded Excel workbooks into four reference tables: asset groups,
 * public-service products, real-estate types and tender selection forms. Each method opens the
 * workbook at the given path, checks template markers, and reads data rows from row 4 down. It
 * writes a result message into a status cell of each row, saves the workbook, then bulk-inserts
 * the accepted entities through the EF context from Repository, stamped with CurrentUser.
 * Duplicates are caught against codes loaded from the database before the loop and codes accepted
 * earlier in the same file. Each method returns "accepted/visited" row counts.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using System.Web.Http;

using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using OfficeOpenXml;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Data.OleDb;
using System.Data;
using OfficeOpenXml.Style;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public partial class FileController : Base.BaseController
    {
        /// <summary>
        /// Imports asset groups. Each row needs a new code (column 2), a name (column 3) and an
        /// asset-type cell (column 4) whose leading number is an existing C_LOAI_TAI_SAN id. The
        /// outcome of each row goes to column 5. NonAction keeps it from being routed as an HTTP
        /// endpoint.
        /// </summary>
        [NonAction]
        public async Task<string> ImportNhomTaiSan(string filePath)
        {
            // One context serves both the reference lookups and the final insert, so the entities
            // added later are tracked by it.
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            var ListNhomTaiSan = new List<C_NHOM_TAI_SAN>();
            var ListNTSDaCo = new List<string>();
            // Existing group codes are fetched once, before any row is read, so the duplicate
            // check at 56 makes no per-row database calls.
            ListNTSDaCo = await db.C_NHOM_TAI_SAN.Select(x => x.MA_NHOM_TAI_SAN).ToListAsync();
            // Null codes are dropped before lowering because ToLower on null would throw. Lowering
            // makes the check at 56 case-insensitive, for example "NTS01" in the database blocks
            // "nts01" in the sheet.
            ListNTSDaCo = ListNTSDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();

            //Loại tài sản
            var ListLoaiTaiSanId = await db.C_LOAI_TAI_SAN.Select(x => x.LOAI_TAI_SAN_ID).ToListAsync();

            //Kiểm tra sự tồn tại của nhóm tài sản + Loại tài sản
            var FileInfor = new FileInfo(filePath);
            // The package is bound to the uploaded file, so the status messages written into cells
            // reach the same file when Save is called.
            using (var excel = new ExcelPackage(FileInfor))
            {
                var sheet = excel.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                // The file is accepted only when D1 holds the text "NTS" after trimming. Any other
                // workbook is rejected with the template error before any row is read.
                if (sheet.Cells["D1"].Value != null && sheet.Cells["D1"].Value.ToString().Trim() == "NTS")
                {
                    try
                    {
                        // Rows 1 to 3 are header rows. The loop ends at the first row where both
                        // column 2 and column 3 are null. A row with only a name still counts and
                        // is flagged as missing its code.
                        int r = 4;
                        while (sheet.Cells[r, 2].Value != null || sheet.Cells[r, 3].Value != null)
                        {
                            // Every visited row counts toward the total, including rejected ones.
                            // That is why the result can read, for example, "3/5".
                            tongSoDong++;
                            try
                            {
                                C_NHOM_TAI_SAN NhomTaiSan = new C_NHOM_TAI_SAN();
                                if (sheet.Cells[r, 2].Value != null && sheet.Cells[r, 2].Value.ToString().Trim() != "")
                                {
                                    // The cell is trimmed and lowered before lookup so that it
                                    // matches the normalized list built at 31.
                                    if (!ListNTSDaCo.Contains(sheet.Cells[r, 2].Value.ToString().ToLower().Trim()))
                                    {
                                        NhomTaiSan.MA_NHOM_TAI_SAN = sheet.Cells[r, 2].Value.ToString().Trim();
                                    }
                                    else
                                    {
                                        // Every rejection branch writes its reason, increments r
                                        // and then continues. Without the increment the while loop
                                        // would revisit the same row forever.
                                        sheet.Cells[r, 5].Value = "Mã nhóm tài sản đã tồn tại";
                                        r++;
                                        continue;
                                    }
                                }
                                else
                                {
                                    sheet.Cells[r, 5].Value = "Thiếu mã nhóm tài sản";
                                    r++;
                                    continue;
                                }
                                if (sheet.Cells[r, 3].Value != null && sheet.Cells[r, 3].Value.ToString().Trim() != "")
                                {
                                    NhomTaiSan.TEN_NHOM_TAI_SAN = sheet.Cells[r, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    sheet.Cells[r, 5].Value = "Thiếu tên nhóm tài sản";
                                    r++;
                                    continue;
                                }
                                if (sheet.Cells[r, 4].Value != null && sheet.Cells[r, 4].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Only the text before the first '-' is used. For "3-Đất",
                                        // the token is "3", which converts to 3 and must be in
                                        // ListLoaiTaiSanId. Text such as "abc" makes
                                        // Convert.ToInt32 throw, and the row is reported by the
                                        // catch at 99.
                                        string[] loaiTaiSanToken = sheet.Cells[r, 4].Value.ToString().Trim().Split('-');
                                        if (ListLoaiTaiSanId.Contains(Convert.ToInt32(loaiTaiSanToken[0])))
                                            NhomTaiSan.LOAI_TAI_SAN_ID = Convert.ToInt32(loaiTaiSanToken[0]);
                                        else
                                        {
                                            sheet.Cells[r, 5].Value = "Sai mã loại tài sản";
                                            r++;
                                            continue;
                                        }
                                    }
                                    catch
                                    {
                                        sheet.Cells[r, 5].Value = "Sai loại tài sản";
                                        r++;
                                        continue;
                                    }

                                }
                                else
                                {
                                    // An empty column-4 cell rejects the row, so every imported
                                    // group carries a type id.
                                    sheet.Cells[r, 5].Value = "thiếu Cấp cha";
                                    r++;
                                    continue;
                                }
                                //Kiêm tra xem trùng nhóm tài sản
                                if (!ListNhomTaiSan.Any(item => item.MA_NHOM_TAI_SAN.ToLower().Trim() == NhomTaiSan.MA_NHOM_TAI_SAN.ToLower().Trim()))
                                {
                                    // The row is accepted only if no group already queued from
                                    // this file has the same trimmed, lower-cased code. New groups
                                    // start with status 1 and record the creating user and the
                                    // import time.
                                    NhomTaiSan.TRANG_THAI = 1;
                                    NhomTaiSan.NGUOI_TAO = CurrentUser.UserId;
                                    NhomTaiSan.NGAY_TAO = DateTime.Now;
                                    dongThanhCong++;
                                    ListNhomTaiSan.Add(NhomTaiSan);
                                    sheet.Cells[r, 5].Value = "Thành công";
                                    r++;
                                }
                                else
                                {
                                    sheet.Cells[r, 5].Value = "Trùng mã nhóm tài sản";
                                    r++;
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any unexpected error on a row is recorded with its message and
                                // the loop moves on, so one bad row does not stop the rest.
                                sheet.Cells[r, 4].Value = "Không thành công" + ex.Message;
                                r++;
                            }
                        }
                        try
                        {
                            // The annotated workbook is written before anything reaches the
                            // database. The user's file therefore keeps the per-row messages even
                            // if the insert later fails.
                            excel.Save();
                        }
                        catch (Exception exx)
                        {
                            throw exx;
                        }
                    }
                    catch
                    {
                        // Any failure in the loop or in the save above surfaces to the caller as
                        // this single NullReferenceException with a generic message. The original
                        // exception is not passed on.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    excel.Save();
                    // Codes equal to a lowered database code, or empty, are filtered out. The list
                    // is then reversed, so rows A, B and C from the sheet are handed to AddRange
                    // as C, B, A.
                    ListNhomTaiSan = ListNhomTaiSan.Where(x => !ListNTSDaCo.Contains(x.MA_NHOM_TAI_SAN) && !string.IsNullOrEmpty(x.MA_NHOM_TAI_SAN)).Reverse
                       ().ToList();
                    db.C_NHOM_TAI_SAN.AddRange(ListNhomTaiSan);
                    // A single SaveChangesAsync inserts all accepted groups together after the
                    // sheet has been fully processed.
                    await db.SaveChangesAsync();
                    // The result is the count of accepted rows over the count of visited rows, for
                    // example "3/5".
                    return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
                }
                else
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");
            }
        }

        /// <summary>
        /// SẢN PHẨM DỊCH VỤ CÔNG ÍCH
        /// </summary>
        [NonAction]
        public async Task<string> ImportSanPhamDichVuCongIch(string filePath)
        {
            // Imports public-service products from the code column (2) and name column (3).
            // Results go to column 4.
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            var ListBacHang = new List<C_DICHVU_CONGICH>();
            var refList = new List<string>();

            FileInfo existingFile = new FileInfo(filePath);
            using (ExcelPackage package = new ExcelPackage(existingFile))
            {
                //Get the 1st worksheet
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                try
                {
                    // The template is recognized by three lower-cased header texts. An empty
                    // header cell makes ToString throw a NullReferenceException, which the catch
                    // at 240 passes up to the caller just like a mismatch does.
                    if (worksheet.Cells[2, 1].Value.ToString().Trim().ToLower() != "sản phẩm dịch vụ công ích" ||
                    worksheet.Cells[3, 2].Value.ToString().Trim().ToLower() != "mã dịch vụ" ||
                    worksheet.Cells[3, 3].Value.ToString().Trim().ToLower() != "tên dịch vụ")
                        throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu!");
                    // Existing codes are read synchronously, trimmed and lowered, and become the
                    // working duplicate list for the whole sheet.
                    var refList1 = db.C_DICHVU_CONGICH.Select(x => x.MA_DICH_VU.Trim().ToLower()).ToList();
                    refList = refList1;
                    // The loop stops at the first row whose code cell is null. A cell holding only
                    // spaces is not null, so that row is visited and reported as missing its code.
                    for (int row = 4; worksheet.Cells[row, 2].Value != null; )
                    {
                        tongSoDong++;
                        try
                        {
                            var userOrg = new C_DICHVU_CONGICH();

                            if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                            {
                                // This one check covers both duplicates already in the database
                                // and codes accepted from earlier rows of this file.
                                if (refList.Contains(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                {
                                    worksheet.Cells[row, 4].Value = "Mã dịch vụ đã tồn tại";
                                    row++;
                                    continue;
                                }
                                // The stored code keeps the cell's original spacing. Only the key
                                // added to refList is trimmed and lowered.
                                userOrg.MA_DICH_VU = worksheet.Cells[row, 2].Value.ToString();
                                // The code is reserved before the name is checked. If this row
                                // then fails on a missing name, a later row with the same code is
                                // reported as already existing.
                                refList.Add(userOrg.MA_DICH_VU.ToLower().Trim());
                            }
                            else
                            {
                                worksheet.Cells[row, 4].Value = "Thiếu mã dịch vụ";
                                row++;
                                continue;
                            }

                            if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                            {
                                // The name is stored exactly as the cell's text, without trimming.
                                userOrg.TEN_DICH_VU = worksheet.Cells[row, 3].Value.ToString();
                            }
                            else
                            {
                                worksheet.Cells[row, 4].Value = "Thiếu tên dịch vụ";
                                row++;
                                continue;
                            }


                            // Accepted rows start with status 1 and carry the current user and the
                            // import time.
                            userOrg.TRANG_THAI = 1;
                            userOrg.NGUOI_TAO = CurrentUser.UserId;
                            userOrg.NGAY_TAO = DateTime.Now;
                            dongThanhCong++;
                            ListBacHang.Add(userOrg);
                            worksheet.Cells[row, 4].Value = "Thành công";
                            row++;
                        }
                        catch (Exception ex)
                        {
                            // Unexpected row errors are written into the status column and the row
                            // advances, so processing continues.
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

                // A second database read fetches the raw, untrimmed codes for the final filter.
                var ListBacHangDaCo = await db.C_DICHVU_CONGICH.Select(x => x.MA_DICH_VU).ToListAsync();
                // The filter compares codes exactly, without trimming or case folding, and removes
                // empty codes. It then reverses the list so the rows are inserted in the opposite
                // order from the sheet.
                var listBacHangMoi = ListBacHang.Where(x => !ListBacHangDaCo.Contains(x.MA_DICH_VU) && !string.IsNullOrEmpty(x.MA_DICH_VU)).Reverse().ToList();
                ListBacHang = listBacHangMoi;
                db.C_DICHVU_CONGICH.AddRange(ListBacHang);
                await db.SaveChangesAsync();
                // Returns accepted over visited rows, for example "2/4".
                return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
            }
        }

        /// <summary>
        /// NHẬP LOẠI BẤT ĐỘNG ĐỘNG SẢN
        /// </summary>
        [NonAction]
        public async Task<string> ImportLoaiBatDongSan(string filePath)
        {
            // Imports real-estate types from the code column (2) and name column (3), following
            // the same steps as ImportSanPhamDichVuCongIch. Results go to column 4.
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            var ListBacHang = new List<C_LOAI_BAT_DONG_SAN>();
            var refList = new List<string>();

            FileInfo existingFile = new FileInfo(filePath);
            using (ExcelPackage package = new ExcelPackage(existingFile))
            {
                //Get the 1st worksheet
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                try
                {
                    // Cell (2,1) and cell (3,3) must both read "loại bất động sản", with cell
                    // (3,2) holding the code header. An empty header cell throws while being read.
                    if (worksheet.Cells[2, 1].Value.ToString().Trim().ToLower() != "loại bất động sản" ||
                    worksheet.Cells[3, 2].Value.ToString().Trim().ToLower() != "mã loại bất động sản" ||
                    worksheet.Cells[3, 3].Value.ToString().Trim().ToLower() != "loại bất động sản")
                        throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu!");
                    // The duplicate list starts from the trimmed, lower-cased MA_LOAI values
                    // already in the database.
                    var refList1 = db.C_LOAI_BAT_DONG_SAN.Select(x => x.MA_LOAI.Trim().ToLower()).ToList();
                    refList = refList1;
                    // A null code cell ends the import, so any rows after the first gap are never
                    // read.
                    for (int row = 4; worksheet.Cells[row, 2].Value != null; )
                    {
                        tongSoDong++;
                        try
                        {
                            var userOrg = new C_LOAI_BAT_DONG_SAN();

                            if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                            {
                                if (refList.Contains(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                {
                                    worksheet.Cells[row, 4].Value = "Mã loại đã tồn tại";
                                    row++;
                                    continue;
                                }
                                userOrg.MA_LOAI = worksheet.Cells[row, 2].Value.ToString();
                                // The code is reserved here, before the name check at 303, so a
                                // later repeat of it is rejected even if this row fails.
                                refList.Add(userOrg.MA_LOAI.ToLower().Trim());
                            }
                            else
                            {
                                worksheet.Cells[row, 4].Value = "Thiếu mã loại bất động sản";
                                row++;
                                continue;
                            }

                            if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                            {
                                userOrg.TEN_LOAI_BAT_DONG_SAN = worksheet.Cells[row, 3].Value.ToString();
                            }
                            else
                            {
                                worksheet.Cells[row, 4].Value = "Thiếu tên loại bất động sản";
                                row++;
                                continue;
                            }


                            // Accepted types start with status 1, the current user and the import
                            // time.
                            userOrg.TRANG_THAI = 1;
                            userOrg.NGUOI_TAO = CurrentUser.UserId;
                            userOrg.NGAY_TAO = DateTime.Now;
                            dongThanhCong++;
                            ListBacHang.Add(userOrg);
                            worksheet.Cells[row, 4].Value = "Thành công";
                            row++;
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

                // The final filter uses the raw database codes with exact comparison. The reversed
                // list is then inserted in a single SaveChangesAsync.
                var ListBacHangDaCo = await db.C_LOAI_BAT_DONG_SAN.Select(x => x.MA_LOAI).ToListAsync();
                var listBacHangMoi = ListBacHang.Where(x => !ListBacHangDaCo.Contains(x.MA_LOAI) && !string.IsNullOrEmpty(x.MA_LOAI)).Reverse().ToList();
                ListBacHang = listBacHangMoi;
                db.C_LOAI_BAT_DONG_SAN.AddRange(ListBacHang);
                await db.SaveChangesAsync();
                // Returns accepted over visited rows.
                return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
            }
        }
        /// <summary>
        /// Nhập hình thức lựa chọn thầu
        /// </summary>
        [NonAction]
        public async Task<string> ImportHinhThucLuaChonThau(string filePath)
        {
            // Imports tender selection forms from the code column (2) and name column (3),
            // following the same flow as the two importers above. Results go to column 4.
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            var ListBacHang = new List<C_HINHTHUC_DAUTHAU>();
            var refList = new List<string>();

            FileInfo existingFile = new FileInfo(filePath);
            using (ExcelPackage package = new ExcelPackage(existingFile))
            {
                //Get the 1st worksheet
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                try
                {
                    // The expected headers are "hình thức lựa chọn thầu" in cell (2,1), "mã hình
                    // thức" in cell (3,2) and "tên hình thức" in cell (3,3), compared after
                    // trimming and lowering.
                    if (worksheet.Cells[2, 1].Value.ToString().Trim().ToLower() != "hình thức lựa chọn thầu" ||
                    worksheet.Cells[3, 2].Value.ToString().Trim().ToLower() != "mã hình thức" ||
                    worksheet.Cells[3, 3].Value.ToString().Trim().ToLower() != "tên hình thức")
                        throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu!");
                    // The duplicate list starts from the trimmed, lower-cased MA_HINH_THUC values
                    // in the database.
                    var refList1 = db.C_HINHTHUC_DAUTHAU.Select(x => x.MA_HINH_THUC.Trim().ToLower()).ToList();
                    refList = refList1;
                    for (int row = 4; worksheet.Cells[row, 2].Value != null; )
                    {
                        tongSoDong++;
                        try
                        {
                            var userOrg = new C_HINHTHUC_DAUTHAU();

                            if (worksheet.Cells[row, 2].Value != null && worksheet.Cells[row, 2].Value.ToString().Trim() != "")
                            {
                                // Codes are matched without regard to case or surrounding spaces,
                                // against both the database and earlier rows of the sheet.
                                if (refList.Contains(worksheet.Cells[row, 2].Value.ToString().Trim().ToLower()))
                                {
                                    worksheet.Cells[row, 4].Value = "Mã hình thức đã tồn tại";
                                    row++;
                                    continue;
                                }
                                // The stored code keeps its original spacing, while the normalized
                                // key added next reserves it for the rest of the sheet.
                                userOrg.MA_HINH_THUC = worksheet.Cells[row, 2].Value.ToString();
                                refList.Add(userOrg.MA_HINH_THUC.ToLower().Trim());
                            }
                            else
                            {
                                worksheet.Cells[row, 4].Value = "Thiếu mã hình thức";
                                row++;
                                continue;
                            }

                            if (worksheet.Cells[row, 3].Value != null && worksheet.Cells[row, 3].Value.ToString().Trim() != "")
                            {
                                userOrg.TEN_HINH_THUC = worksheet.Cells[row, 3].Value.ToString();
                            }
                            else
                            {
                                worksheet.Cells[row, 4].Value = "Thiếu tên hình thức";
                                row++;
                                continue;
                            }


                            // Accepted forms start with status 1, the current user and the import
                            // time.
                            userOrg.TRANG_THAI = 1;
                            userOrg.NGUOI_TAO = CurrentUser.UserId;
                            userOrg.NGAY_TAO = DateTime.Now;
                            dongThanhCong++;
                            ListBacHang.Add(userOrg);
                            worksheet.Cells[row, 4].Value = "Thành công";
                            row++;
                        }
                        catch (Exception ex)
                        {
                            // Unexpected row errors are recorded in the status column and the loop
                            // continues.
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

                // Raw database codes are re-read so the exact-match filter on the next line can
                // remove any code already stored.
                var ListBacHangDaCo = await db.C_HINHTHUC_DAUTHAU.Select(x => x.MA_HINH_THUC).ToListAsync();
                var listBacHangMoi = ListBacHang.Where(x => !ListBacHangDaCo.Contains(x.MA_HINH_THUC) && !string.IsNullOrEmpty(x.MA_HINH_THUC)).Reverse().ToList();
                ListBacHang = listBacHangMoi;
                db.C_HINHTHUC_DAUTHAU.AddRange(ListBacHang);
                // All accepted forms are inserted together after the annotated workbook has been
                // saved.
                await db.SaveChangesAsync();
                // Returns accepted over visited rows, for example "5/6".
                return dongThanhCong.ToString() + "/" + tongSoDong.ToString();
            }
        }
    }
}
