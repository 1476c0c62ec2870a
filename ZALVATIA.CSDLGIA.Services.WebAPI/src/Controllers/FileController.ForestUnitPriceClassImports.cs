/*
 * Reads Excel workbooks into the C_LOAI_RUNG, C_DON_VI_TINH and C_PHAN_LOAI_GIA tables, and
 * returns stored or template files as download responses. Each import method first loads the
 * existing codes once. It then checks a marker cell on the first worksheet and walks the data rows
 * from row 4. Each row gets a result text in a status column, and accepted entities are collected
 * in a list. The annotated workbook is saved back to its own path before all accepted entities are
 * inserted with a single SaveChangesAsync. The method returns "accepted/read". GetDownloadFile
 * gets its bytes through GetFileByPath, while GetFileTemplate fetches a template from a URL built
 * from the Host setting.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Security;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public partial class FileController : BaseController
    {
        /// <summary>
        /// Import danh mục loại rừng
        /// </summary>
        [NonAction]
        public async Task<string> ImportLoaiRung(string filePath)
        {
            // The same context serves the lookups below and the final insert, so both work through
            // one Repository-provided instance.
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            // Accepted rows only collect here. Nothing reaches the database until the whole sheet
            // has been read and the workbook saved.
            List<C_LOAI_RUNG> ListLoaiRung = new List<C_LOAI_RUNG>();
            // The @ here marks a verbatim identifier, not a string, so this is just the filePath
            // parameter.
            FileInfo excel = new FileInfo(@filePath);

            #region


            // Stored codes are lower-cased but not trimmed, and nulls are removed first so ToLower
            // never runs on null. A stored code with outer spaces therefore never matches the
            // trimmed sheet value.
            List<string> ListLRDaCo = await db.C_LOAI_RUNG.Select(x => x.MA_LOAI_RUNG).ToListAsync();
            ListLRDaCo = ListLRDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();

            // Group codes are kept exactly as stored, with no case change. The column B check is
            // therefore case-sensitive: "ab" in the sheet does not match a stored "AB".
            List<string> ListNRDaCo = await db.C_NHOM_BANG_GIA.Select(x => x.MA_NHOM).ToListAsync();

            // Classification ids become strings so they can be compared directly with the text
            // before the first '-' in column C. For example, "3-x" yields "3".
            List<string> ListPLRDaCo = (await db.C_PHANLOAI_RUNG.Select(x => x.PHANLOAI_RUNG_ID).ToListAsync()).Select(x => x.ToString()).ToList();

            // Only ids already in the table are here. A parent named in column D must therefore
            // already be stored, not just added earlier in this same file.
            List<string> ListLRIdDaCo = (await db.C_LOAI_RUNG.Select(x => x.LOAI_RUNG_ID).ToListAsync()).Select(x => x.ToString()).ToList();

            #endregion
            // The package wraps the uploaded file itself, so Save writes the row results back to
            // that same path.
            using (ExcelPackage package = new ExcelPackage(excel))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                // Only a trimmed "LR" in F1 passes. An empty F1 or any other value goes to the
                // else branch and throws, leaving both the file and the database untouched.
                if (worksheet.Cells["F1"].Value != null && worksheet.Cells["F1"].Value.ToString().Trim() == "LR")
                {
                    try
                    {
                        // Reading stops at the first row where C, E and F are all empty. A row
                        // holding only B or D therefore ends the import. Because this is a for
                        // loop, each continue below still advances i.
                        for (int i = 4; worksheet.Cells[i, 5].Value != null || worksheet.Cells[i, 6].Value != null || worksheet.Cells[i, 3].Value != null; i++)
                        {
                            // The count runs before any check, so the returned total includes
                            // rejected rows.
                            tongSoDong++;
                            try
                            {
                                C_LOAI_RUNG loairung = new C_LOAI_RUNG();
                                if (worksheet.Cells[i, 5].Value != null && worksheet.Cells[i, 5].Value.ToString().Trim() != "")
                                {
                                    // The sheet value is lower-cased and trimmed before the
                                    // lookup, so " Ab1 " matches a stored "ab1". Accepted codes
                                    // are not added to ListLRDaCo. Repeats within the file are
                                    // caught later by the ListLoaiRung check.
                                    if (ListLRDaCo.Contains(worksheet.Cells[i, 5].Value.ToString().ToLower().Trim()) == false)
                                    {

                                        // The code is kept trimmed, in its original case.
                                        loairung.MA_LOAI_RUNG = worksheet.Cells[i, 5].Value.ToString().Trim();
                                    }
                                    else
                                    {
                                        // Column G (7) receives the result for every row. The
                                        // continue skips the remaining checks for this row.
                                        worksheet.Cells[i, 7].Value = "Mã loại rừng đã tồn tại";
                                        continue;
                                    }

                                }
                                else
                                {
                                    worksheet.Cells[i, 7].Value = "Thiếu mã loại rừng";
                                    continue;
                                }
                                // A name in column F is required. A blank or spaces-only cell
                                // rejects the row.
                                if (worksheet.Cells[i, 6].Value != null && worksheet.Cells[i, 6].Value.ToString().Trim() != "")
                                {
                                    loairung.TEN_LOAI_RUNG = worksheet.Cells[i, 6].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[i, 7].Value = "Thiếu tên loại rừng";
                                    continue;
                                }

                                // The group in column B is optional. When the cell is empty,
                                // NHOM_RUNG_ID is left unset.
                                if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        // Only the text before the first '-' is used. "N01-name"
                                        // gives "N01", and a value with no '-' is used whole.
                                        string[] dt = worksheet.Cells[i, 2].Value.ToString().Trim().Split('-');

                                        string MaNhom = dt[0];

                                        // This query is deferred. It runs only at First below,
                                        // after the in-memory check has passed.
                                        var id = db.C_NHOM_BANG_GIA.Where(e => e.MA_NHOM == MaNhom).Select(e => e.NHOM_BANG_GIA_ID);

                                        // The split part is not trimmed again, so "N01 -name"
                                        // yields "N01 " with a trailing space and does not match
                                        // "N01".
                                        if (ListNRDaCo.Contains(dt[0]))
                                        {
                                            loairung.NHOM_RUNG_ID = id.First();

                                        }
                                        else
                                        {
                                            worksheet.Cells[i, 7].Value = "Sai mã nhóm rừng";
                                            continue;
                                        }

                                    }
                                    catch
                                    {
                                        // Any exception from the split or the query ends up here
                                        // and rejects the row with this message.
                                        worksheet.Cells[i, 7].Value = "Sai nhóm rừng";
                                        continue;
                                    }
                                }
                                // The optional classification in column C is read the same way as
                                // the group.
                                if (worksheet.Cells[i, 3].Value != null && worksheet.Cells[i, 3].Value.ToString().Trim() != "")
                                {
                                    try
                                    {
                                        string[] dt = worksheet.Cells[i, 3].Value.ToString().Trim().Split('-');
                                        if (ListPLRDaCo.Contains(dt[0]) == true)
                                        {
                                            // The prefix matched a stored id rendered as text, so
                                            // here it is parsed back into a number.
                                            loairung.PHANLOAI_RUNG_ID = Convert.ToInt32(dt[0]);
                                        }
                                        else
                                        {
                                            worksheet.Cells[i, 7].Value = "Sai mã phân loại";
                                            continue;
                                        }

                                    }
                                    catch
                                    {
                                        worksheet.Cells[i, 7].Value = "Sai phân loại";
                                        continue;
                                    }
                                }
                                // The optional parent in column D goes through the same
                                // prefix-before-'-' rule and is checked against the ids in
                                // ListLRIdDaCo.
                                if (worksheet.Cells[i, 4].Value != null && worksheet.Cells[i, 4].Value.ToString().Trim() != "")
                                {
                                    if (ListLRIdDaCo.Contains(worksheet.Cells[i, 4].Value.ToString().Trim().Split('-')[0]) == true)
                                    {
                                        string[] dt = worksheet.Cells[i, 4].Value.ToString().Trim().Split('-');
                                        loairung.LOAI_RUNG_CHA_ID = Convert.ToInt32(dt[0]);

                                    }
                                    else
                                    {
                                        worksheet.Cells[i, 7].Value = "Sai mã phân loại";
                                        continue;
                                    }
                                }
                                // This catches a code repeated within this file. The match ignores
                                // case and outer spaces, so "AB" after "ab" is marked "Trùng" and
                                // only the first row is kept.
                                if (ListLoaiRung.Any(item => item.MA_LOAI_RUNG.ToLower().Trim() == loairung.MA_LOAI_RUNG.ToLower().Trim()) == false)
                                {
                                    // Status 1, the current user and the server's local time are
                                    // set only on accepted rows.
                                    loairung.TRANG_THAI = 1;
                                    loairung.NGUOI_TAO = CurrentUser.UserId;
                                    loairung.NGAY_TAO = DateTime.Now;
                                    ListLoaiRung.Add(loairung);
                                    dongThanhCong++;
                                    worksheet.Cells[i, 7].Value = "Thành công";
                                }
                                else
                                {
                                    worksheet.Cells[i, 7].Value = ("Trùng mã loại rừng");
                                    continue;
                                }

                            }
                            catch (Exception ex)
                            {
                                // The exception message is appended with no separator, and the
                                // loop moves on to the next row.
                                worksheet.Cells[i, 7].Value = "Không thành công" + ex.Message;
                            }
                        }
                        package.Save();
                    }
                    catch
                    {
                        // Failures outside a single row, such as a failed save, become a
                        // NullReferenceException with this fixed text. The original exception is
                        // not kept.
                        throw new NullReferenceException("Import không thành công. Xem lại file import");
                    }
                    package.Save();
                    // The filter compares each code as typed against the lower-cased stored list
                    // and drops empty codes. Reverse then inserts last row first: rows 4, 5, 6 go
                    // in as 6, 5, 4.
                    ListLoaiRung = ListLoaiRung.Where(x => (ListLRDaCo.Contains(x.MA_LOAI_RUNG) == false) && (String.IsNullOrEmpty(x.MA_LOAI_RUNG) == false)).Reverse().ToList();
                    db.C_LOAI_RUNG.AddRange(ListLoaiRung);


                    // One call writes every accepted row. If it throws, the annotated sheet has
                    // already been saved but no count is returned.
                    await db.SaveChangesAsync();


                    // The result is accepted over read rows. For example, 7 accepted out of 10
                    // read gives "7/10".
                    return dongThanhCong + "/" + tongSoDong;
                }
                else
                {

                    // A wrong template is also reported as NullReferenceException, the same type
                    // as the row-loop failure above.
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");

                }
            }
        }

        /// <summary>
        /// /Import danh mục đơn vị tính
        /// </summary>
        [NonAction]
        public async Task<string> ImportDonViTinh(string filePath)
        {
            // This context is used for both the code lookup and the insert.
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_DON_VI_TINH> ListDonViTinh = new List<C_DON_VI_TINH>();
            FileInfo excel = new FileInfo(@filePath);

            #region

            // The same normalization as for forest types applies: nulls dropped, lower-cased, not
            // trimmed.
            List<string> ListDVTDaCo = await db.C_DON_VI_TINH.Select(x => x.MA_DONVI_TINH).ToListAsync();
            ListDVTDaCo = ListDVTDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();

            #endregion

            using (ExcelPackage package = new ExcelPackage(excel))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                // The marker is "DVT" in C1. This template has only a code and a name, so results
                // go in column D (4).
                if (worksheet.Cells["C1"].Value != null && worksheet.Cells["C1"].Value.ToString().Trim() == "DVT")
                {
                    try
                    {
                        // Reading stops at the first row where both B and C are empty. Each
                        // continue still advances i through the for loop.
                        for (int i = 4; worksheet.Cells[i, 2].Value != null || worksheet.Cells[i, 3].Value != null; i++)
                        {
                            tongSoDong++;
                            try
                            {
                                C_DON_VI_TINH dvt = new C_DON_VI_TINH();
                                if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "")
                                {
                                    // The lookup uses the lower-cased, trimmed cell, so a case
                                    // variant of a stored code is rejected as existing.
                                    if (ListDVTDaCo.Contains(worksheet.Cells[i, 2].Value.ToString().ToLower().Trim()) == false)
                                    {

                                        dvt.MA_DONVI_TINH = worksheet.Cells[i, 2].Value.ToString().Trim();
                                    }
                                    else
                                    {
                                        worksheet.Cells[i, 4].Value = "Mã đơn vị tính đã tồn tại";
                                        continue;
                                    }

                                }
                                else
                                {
                                    worksheet.Cells[i, 4].Value = "Thiếu mã đơn vị tính";
                                    continue;
                                }
                                if (worksheet.Cells[i, 3].Value != null && worksheet.Cells[i, 3].Value.ToString().Trim() != "")
                                {
                                    dvt.TEN_DON_VI_TINH = worksheet.Cells[i, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[i, 4].Value = "Thiếu tên đơn vị tính";
                                    continue;
                                }

                                // A code seen earlier in this file, ignoring case and outer
                                // spaces, is marked "Trùng" and not counted as a success.
                                if (ListDonViTinh.Any(item => item.MA_DONVI_TINH.ToLower().Trim() == dvt.MA_DONVI_TINH.ToLower().Trim()) == false)
                                {
                                    // This table uses the field names TRANGTHAI, NGUOITAO_ID and
                                    // NGAYTAO for the same status, user and time stamps.
                                    dvt.TRANGTHAI = 1;
                                    dvt.NGUOITAO_ID = CurrentUser.UserId;
                                    dvt.NGAYTAO = DateTime.Now;
                                    ListDonViTinh.Add(dvt);
                                    dongThanhCong++;
                                    worksheet.Cells[i, 4].Value = "Thành công";
                                }
                                else
                                {
                                    worksheet.Cells[i, 4].Value = ("Trùng mã đơn vị tính");
                                    continue;
                                }

                            }
                            catch (Exception ex)
                            {
                                // A failing row keeps its exception text in column D, and reading
                                // continues.
                                worksheet.Cells[i, 4].Value = "Không thành công" + ex.Message;
                            }
                        }
                        package.Save();
                    }
                    catch (Exception e)
                    {
                        // The exception keeps its type and message, but its stack trace now starts
                        // at this line.
                        throw e;
                    }
                    package.Save();
                    // Empty codes are dropped and the rest are inserted in reverse row order.
                    ListDonViTinh = ListDonViTinh.Where(x => (ListDVTDaCo.Contains(x.MA_DONVI_TINH) == false) && (String.IsNullOrEmpty(x.MA_DONVI_TINH) == false)).Reverse().ToList();
                    db.C_DON_VI_TINH.AddRange(ListDonViTinh);
                    // All accepted units are written in one call, after the workbook has been
                    // saved.
                    await db.SaveChangesAsync();

                    // The result uses the same "accepted/read" form, such as "2/4".
                    return dongThanhCong + "/" + tongSoDong;
                }
                else
                {

                    // The else branch is reached when C1 is empty or not exactly "DVT" after
                    // trimming.
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");

                }
            }
        }

        /// <summary>
        /// /Import danh mục phân loại giá
        /// </summary>
        [NonAction]
        public async Task<string> ImportPhanLoaiGia(string filePath)
        {
            // This context is used for both the code lookup and the insert.
            var db = Repository.GetDbContext<CSDLGIA2Entities>();
            List<C_PHAN_LOAI_GIA> ListPhanLoaiGia = new List<C_PHAN_LOAI_GIA>();
            FileInfo excel = new FileInfo(@filePath);

            #region

            // Despite its name, ListDVTDaCo holds C_PHAN_LOAI_GIA codes, lower-cased with nulls
            // removed.
            List<string> ListDVTDaCo = await db.C_PHAN_LOAI_GIA.Select(x => x.MA_PHAN_LOAI_GIA).ToListAsync();
            ListDVTDaCo = ListDVTDaCo.Where(s => s != null).Select(s => s.ToLower()).ToList();

            #endregion

            using (ExcelPackage package = new ExcelPackage(excel))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                int dongThanhCong = 0;
                int tongSoDong = 0;
                // The marker comparison is case-sensitive after trimming, so only "phanloaigia" is
                // accepted and "PhanLoaiGia" in C1 is refused.
                if (worksheet.Cells["C1"].Value != null && worksheet.Cells["C1"].Value.ToString().Trim() == "phanloaigia")
                {
                    try
                    {
                        // As in the other imports, data starts at row 4 and stops when both B and
                        // C are empty.
                        for (int i = 4; worksheet.Cells[i, 2].Value != null || worksheet.Cells[i, 3].Value != null; i++)
                        {
                            tongSoDong++;
                            try
                            {
                                C_PHAN_LOAI_GIA dvt = new C_PHAN_LOAI_GIA();
                                if (worksheet.Cells[i, 2].Value != null && worksheet.Cells[i, 2].Value.ToString().Trim() != "")
                                {
                                    // The match ignores case for the sheet value, but a stored
                                    // code with outer spaces is never matched.
                                    if (ListDVTDaCo.Contains(worksheet.Cells[i, 2].Value.ToString().ToLower().Trim()) == false)
                                    {

                                        dvt.MA_PHAN_LOAI_GIA = worksheet.Cells[i, 2].Value.ToString().Trim();
                                    }
                                    else
                                    {
                                        worksheet.Cells[i, 4].Value = "Mã đơn vị tính đã tồn tại";
                                        continue;
                                    }

                                }
                                else
                                {
                                    worksheet.Cells[i, 4].Value = "Thiếu mã đơn vị tính";
                                    continue;
                                }
                                if (worksheet.Cells[i, 3].Value != null && worksheet.Cells[i, 3].Value.ToString().Trim() != "")
                                {
                                    dvt.TEN_PHAN_LOAI_GIA = worksheet.Cells[i, 3].Value.ToString().Trim();
                                }
                                else
                                {
                                    worksheet.Cells[i, 4].Value = "Thiếu tên đơn vị tính";
                                    continue;
                                }

                                // A repeat within the file keeps only its first occurrence, and
                                // later ones are marked in column D.
                                if (ListPhanLoaiGia.Any(item => item.MA_PHAN_LOAI_GIA.ToLower().Trim() == dvt.MA_PHAN_LOAI_GIA.ToLower().Trim()) == false)
                                {
                                    // The fields here are TRANG_THAI, NGUOI_TAO and NGAY_TAO.
                                    dvt.TRANG_THAI = 1;
                                    dvt.NGUOI_TAO = CurrentUser.UserId;
                                    dvt.NGAY_TAO = DateTime.Now;
                                    ListPhanLoaiGia.Add(dvt);
                                    dongThanhCong++;
                                    worksheet.Cells[i, 4].Value = "Thành công";
                                }
                                else
                                {
                                    worksheet.Cells[i, 4].Value = ("Trùng mã đơn vị tính");
                                    continue;
                                }

                            }
                            catch (Exception ex)
                            {
                                // The row error text goes into column D, and the loop continues
                                // with the next row.
                                worksheet.Cells[i, 4].Value = "Không thành công" + ex.Message;
                            }
                        }
                        package.Save();
                    }
                    catch (Exception e)
                    {
                        // The caught exception is rethrown as is, with its stack trace reset here.
                        throw e;
                    }
                    package.Save();
                    // The filter drops empty codes, and Reverse puts the last sheet row first in
                    // the insert.
                    ListPhanLoaiGia = ListPhanLoaiGia.Where(x => (ListDVTDaCo.Contains(x.MA_PHAN_LOAI_GIA) == false) && (String.IsNullOrEmpty(x.MA_PHAN_LOAI_GIA) == false)).Reverse().ToList();
                    db.C_PHAN_LOAI_GIA.AddRange(ListPhanLoaiGia);
                    // A single SaveChangesAsync stores every accepted classification.
                    await db.SaveChangesAsync();

                    // This returns "accepted/read", for example "0/3" when every row was rejected.
                    return dongThanhCong + "/" + tongSoDong;
                }
                else
                {

                    // This is thrown when C1 is empty or holds any other text.
                    throw new NullReferenceException("Mẫu import không đúng. Vui lòng chọn đúng file mẫu");

                }
            }
        }

        /// <summary>
        /// Tải biểu mẫu
        /// </summary>
        public async Task<System.Net.Http.HttpResponseMessage> GetDownloadFile(string filePath)
        {
            // The response starts as 200 OK and is filled inside the task below.
            var result = Request.CreateResponse(System.Net.HttpStatusCode.OK);
            await Task.Run(async () =>
            {
                // Path separators arrive as '&' and are turned back into '/' before the media
                // server lookup. For example, "a&b.xlsx" is fetched as "a/b.xlsx".
                var fileResponse = await GetFileByPath(filePath.Replace("&", "/"));
                // The stream content from GetFileByPath is read fully into memory. A new
                // ByteArrayContent then replaces it, so the content type set there is not carried
                // over.
                byte[] result2 = await fileResponse.Content.ReadAsByteArrayAsync();
                result.Content = new ByteArrayContent(result2);
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                // The name is taken from the original, unconverted path. For "a&b.xlsx" there is
                // no '/', LastIndexOf returns -1, and the whole string "a&b.xlsx" becomes the file
                // name.
                result.Content.Headers.ContentDisposition.FileName = filePath.Substring(filePath.LastIndexOf("/") + 1);
            });
            return result;
        }


        public async Task<System.Net.Http.HttpResponseMessage> GetFileByPath(string filePath)
        {
            // The URL is built from the MediaServerHost app setting with filePath appended as is.
            // The string returned by MediaServerUtils.GetFile is then opened below as a local file
            // path.
            string path = await Task.Run(() => MediaServerUtils.GetFile((ConfigurationManager.AppSettings["MediaServerHost"] + "/api/FileManager/GetFile?filePath=" + filePath)));
            var result = Request.CreateResponse(System.Net.HttpStatusCode.OK);
            string fullPath = path;

            // The file stream is handed to the response content rather than read here, so it stays
            // open while the response is being sent.
            System.Net.Http.StreamContent streamContent = new System.Net.Http.StreamContent(File.OpenRead(fullPath));
            result.Content = streamContent;
            // The response is always marked as a generic binary attachment, whatever the file
            // type.
            result.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
            result.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
            // The download name is the part after the last '/'. For example, "x/y/report.xlsx"
            // gives "report.xlsx".
            result.Content.Headers.ContentDisposition.FileName = filePath.Substring(filePath.LastIndexOf("/") + 1);
            return result;
        }


        /// <summary>
        /// Tải biểu mẫu
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        [NonAction]
        public async Task<System.Net.Http.HttpResponseMessage> GetFileTemplate(string loaiDanhMuc)
        {
            // An unmatched loaiDanhMuc still returns this 200 OK response, just with no content.
            var result = Request.CreateResponse(System.Net.HttpStatusCode.OK);

            await Task.Run(() =>
            {
                int nFileLen;
                byte[] fileBuffer;
                // Template URLs are built from the Host app setting plus a fixed relative path.
                var url = ConfigurationManager.AppSettings["Host"];

                string fileUrl = "";
                // The keys are compared case-sensitively, so only "LOAIRUNG", "DONVITINH" and
                // "PhanLoaiGia" produce a file.
                if (loaiDanhMuc == "LOAIRUNG")
                {
                    fileUrl = url + "/BieuMauImport/Loairung.xlsx";
                    // The first fetch is used only for its length. The buffer sized from it is
                    // replaced at once by a second fetch of the same URL.
                    nFileLen = ExcelUtils.GetFilebyUrl(fileUrl).RawContent.Length;
                    fileBuffer = new byte[nFileLen];
                    fileBuffer = ExcelUtils.GetFilebyUrl(fileUrl).RawContent;
                    result.Content = new ByteArrayContent(fileBuffer);
                    result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                    result.Content.Headers.ContentDisposition.FileName = "Loairung.xlsx";
                }

                // This follows the same two-fetch pattern for the unit template.
                if (loaiDanhMuc == "DONVITINH")
                {
                    fileUrl = url + "/BieuMauImport/DonViTinh.xlsx";
                    nFileLen = ExcelUtils.GetFilebyUrl(fileUrl).RawContent.Length;
                    fileBuffer = new byte[nFileLen];
                    fileBuffer = ExcelUtils.GetFilebyUrl(fileUrl).RawContent;
                    result.Content = new ByteArrayContent(fileBuffer);
                    result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                    result.Content.Headers.ContentDisposition.FileName = "DonViTinh.xlsx";
                }

                // This follows the same two-fetch pattern for the classification template.
                if (loaiDanhMuc == "PhanLoaiGia")
                {
                    fileUrl = url + "/BieuMauImport/PhanLoaiGia.xlsx";
                    nFileLen = ExcelUtils.GetFilebyUrl(fileUrl).RawContent.Length;
                    fileBuffer = new byte[nFileLen];
                    fileBuffer = ExcelUtils.GetFilebyUrl(fileUrl).RawContent;
                    result.Content = new ByteArrayContent(fileBuffer);
                    result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                    result.Content.Headers.ContentDisposition.FileName = "PhanLoaiGia.xlsx";
                }

            });
            // The response is returned only after the task has finished, so its content is already
            // set or left empty.
            return result;
        }

    }
}
