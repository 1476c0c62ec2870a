/*
 * Builds downloadable Excel import templates and returns import-result files. Each GetFileMau
 * method opens the template workbook in the given FileInfo and adds cell validation to rows 4 up
 * to the row limit in the SO_DONG_EXCEL_MAU system parameter. It then writes the workbook into the
 * caller's HttpResponseMessage as an attachment named DanhMuc plus loaiDanhMuc plus a GUID.
 * GetFileMauLoaiRung also fills a protected ListData sheet from three repository queries, and its
 * dropdowns point at those ranges. DownloadErrorFile checks a relative path with IsInsideFolder,
 * sends that file's bytes, then deletes it.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.Utils.Common;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public partial class FileController : BaseController
    {
        /// <summary>
        /// Returns nothing; the result is the workbook placed into httpResponseMessage.Content, so
        /// the caller must send that same message object.
        /// </summary>
        public void GetFileMauDichVuKhamChuaBenh(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var package = new ExcelPackage(newFile))
            {
                // Fixed choices for the column D dropdown; each string becomes one literal list
                // item.
                List<string> dsDM = new List<string> { "Dịch vụ khám bệnh", "Dịch vụ ngày giường bệnh", "Dịch vụ kỹ thuật và xét nghiệm khám áp dụng cho các hạng bệnh viện" };
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                ExcelWorksheet sheets2 = package.Workbook.Worksheets.Add("ListData");
                // A missing parameter falls back to "0", which makes the row loop run zero times;
                // a non-numeric value makes int.Parse throw before anything is written.
                int sothu = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // The upper bound is exclusive, so a limit of 104 covers rows 4 to 103, which is
                // 100 rows.
                for (int i = 4; i < sothu; i++)
                {
                    using (ExcelRange oiC = worksheet.Cells["B" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, oiC.Address, "text");
                    }
                    using (ExcelRange oiG = worksheet.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, oiG.Address, "text");
                    }
                    using (ExcelRange oiD = worksheet.Cells["D" + i.ToString()])
                    {
                        // Column D gets a list validation here, and the same address is also
                        // passed to ValidateExcel with "category" below.
                        var oiL = worksheet.DataValidations.AddListValidation(oiD.Address);
                        for (int j = 0; j < dsDM.Count; j++)
                        {
                            oiL.Formula.Values.Add(dsDM[j].ToString());
                        }
                        oiL.ShowErrorMessage = true;
                        // The stop style rejects typed values that are not in the list, and the
                        // message set next is shown to the user.
                        oiL.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        oiL.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, oiD.Address, "category");
                    }
                }

                sheets2.Protection.IsProtected = true;
                var _fileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";

                // GetAsByteArray serializes the whole package in memory, so the response content
                // does not depend on the package after it is disposed.
                var memoryStream = new MemoryStream(package.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(memoryStream);
                // An attachment disposition with a FileName makes browsers save the file under the
                // generated name rather than display it.
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = _fileName;
                httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
            }
        }

        /// <summary>
        /// Follows the same steps as GetFileMauDichVuKhamChuaBenh, but uses a two-item dropdown in
        /// column D and adds a text-validated column E.
        /// </summary>
        public void GetFileMauNhanHieu(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var package = new ExcelPackage(newFile))
            {
                List<string> dsNH = new List<string> {"Xe máy", "Ô tô" };
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                // With the same parameter, this template covers the same row range as the other
                // templates.
                int sothu = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (int i = 4; i < sothu; i++)
                {
                    using (ExcelRange oiC = worksheet.Cells["B" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, oiC.Address, "text");
                    }
                    using (ExcelRange oiG = worksheet.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, oiG.Address, "text");
                    }
                    using (ExcelRange oiD = worksheet.Cells["D" + i.ToString()])
                    {
                        var oiL = worksheet.DataValidations.AddListValidation(oiD.Address);
                        for (int j = 0; j < dsNH.Count; j++)
                        {
                            oiL.Formula.Values.Add(dsNH[j].ToString());
                        }
                        oiL.ShowErrorMessage = true;
                        oiL.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        oiL.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, oiD.Address, "category");
                    }
                    using (ExcelRange oiE = worksheet.Cells["E" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, oiE.Address, "text");
                    }
                }
                // The GUID makes each download name unique, even for repeated requests for the
                // same loaiDanhMuc.
                var _fileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";

                var memoryStream = new MemoryStream(package.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(memoryStream);
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = _fileName;
                httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
            }
        }

        /// <summary>
        /// The simplest template: it only adds text validation to column B of each row in the
        /// configured range.
        /// </summary>
        public void GetFileMauCoQuanBanHanhHoSo(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var package = new ExcelPackage(newFile))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                int sothu = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (int i = 4; i < sothu; i++)
                {
                    using (ExcelRange oiC = worksheet.Cells["B" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, oiC.Address, "text");
                    }
                }
                var _fileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";

                var memoryStream = new MemoryStream(package.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(memoryStream);
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = _fileName;
                httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
            }
        }

        /// <summary>
        /// Builds dropdowns whose choices come from the database, not from literals, because the
        /// lists are written to a ListData sheet and referenced by range formulas.
        /// </summary>
        public void GetFileMauLoaiRung(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var package = new ExcelPackage(newFile))
            {
                // Only records with TRANG_THAI equal to 1 are listed; the queries run once, before
                // any cell is written.
                var dsLoaiRung = Repository.Filter<C_LOAI_RUNG>(x => x.TRANG_THAI == 1).ToList();
                // Groups are further limited to those whose LOAI_DICH_VU contains "RUNG".
                var dsNhomRung = Repository.Filter<C_NHOM_BANG_GIA>(x => x.TRANG_THAI == 1 && x.LOAI_DICH_VU.Contains("RUNG")).ToList();

                var dsPhanLoaiRung = Repository.Filter<C_PHANLOAI_RUNG>(x => x.TRANG_THAI == 1).ToList();

                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];
                // Worksheets.Add fails if the template already has a sheet named ListData, so the
                // template must not contain one.
                ExcelWorksheet sheets2 = package.Workbook.Worksheets.Add("ListData");
                // col takes the values 2, 4 and 6, which are the B, D and F list columns that the
                // loops below fill.
                for (int col = 2; col <= 6; col = col + 2)
                {
                    sheets2.Column(col).Width = 40;
                    sheets2.Column(col).Style.WrapText = true;
                    worksheet.Column(col).Style.WrapText = true;
                }

                // Row 1 holds a coloured heading and rows 2 to Count+1 hold the items, so item k
                // (0-based) lands in row k+2; the i - 2 index undoes that offset.
                for (int i = 1; i <= dsNhomRung.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        sheets2.Cells["B" + i.ToString()].Value = "Danh sách nhóm rừng";
                        ValidateExcel.GetColor(sheets2, sheets2.Cells["B" + i.ToString()].Address);
                    }
                    else
                        sheets2.Cells["B" + i.ToString()].Value = dsNhomRung[i - 2].MA_NHOM + "-" + dsNhomRung[i - 2].TEN_NHOM;
                }
                for (int i = 1; i <= dsPhanLoaiRung.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        sheets2.Cells["D" + i.ToString()].Value = "Danh sách phân loại rừng";
                        ValidateExcel.GetColor(sheets2, sheets2.Cells["D" + i.ToString()].Address);
                    }
                    else
                        sheets2.Cells["D" + i.ToString()].Value = dsPhanLoaiRung[i - 2].PHANLOAI_RUNG_ID.ToString() + "-" + dsPhanLoaiRung[i - 2].TEN_PHANLOAI_RUNG;
                }
                for (int i = 1; i <= dsLoaiRung.Count() + 1; i++)
                {
                    if (i == 1)
                    {
                        sheets2.Cells["F" + i.ToString()].Value = "Danh sách loại rừng";
                        ValidateExcel.GetColor(sheets2, sheets2.Cells["F" + i.ToString()].Address);
                    }
                    else
                        sheets2.Cells["F" + i.ToString()].Value = dsLoaiRung[i - 2].LOAI_RUNG_ID.ToString() + "-" + dsLoaiRung[i - 2].TEN_LOAI_RUNG;
                }
                // The range runs from row 2 to the last filled row, Count+1. For example, three
                // groups give B2 to B4, which leaves out the heading.
                string nhomRung = "ListData!" + sheets2.Cells["$B$2"].Address + ":" + sheets2.Cells["$B$" + (dsNhomRung.Count() + 1).ToString()].Address;
                string phanLoaiRung = "ListData!" + sheets2.Cells["$D$2"].Address + ":" + sheets2.Cells["$D$" + (dsPhanLoaiRung.Count() + 1).ToString()].Address;
                string loaiRung = "ListData!" + sheets2.Cells["$F$2"].Address + ":" + sheets2.Cells["$F$" + (dsLoaiRung.Count() + 1).ToString()].Address;
                int sothu = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // The ListData ranges are fully built before this loop, so every row's validation
                // can point at the finished lists.
                for (int i = 4; i < sothu; i++)
                {
                    using (ExcelRange oiE = worksheet.Cells["E" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, oiE.Address, "text");
                    }
                    using (ExcelRange oiF = worksheet.Cells["F" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(worksheet, oiF.Address, "text");
                    }
                    using (ExcelRange oiB = worksheet.Cells["B" + i.ToString()])
                    {
                        var oiL = worksheet.DataValidations.AddListValidation(oiB.Address);
                        // Setting ExcelFormula instead of adding Values makes Excel read the
                        // choices from the ListData range at the time the user edits the cell.
                        oiL.Formula.ExcelFormula = nhomRung;
                        oiL.ShowErrorMessage = true;
                        oiL.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        oiL.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, oiB.Address, "category");
                    }
                    using (ExcelRange oiC = worksheet.Cells["C" + i.ToString()])
                    {
                        var oiL = worksheet.DataValidations.AddListValidation(oiC.Address);
                        oiL.Formula.ExcelFormula = phanLoaiRung;
                        oiL.ShowErrorMessage = true;
                        oiL.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        oiL.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, oiC.Address, "category");
                    }
                    using (ExcelRange oiD = worksheet.Cells["D" + i.ToString()])
                    {
                        var oiL = worksheet.DataValidations.AddListValidation(oiD.Address);
                        oiL.Formula.ExcelFormula = loaiRung;
                        oiL.ShowErrorMessage = true;
                        oiL.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        oiL.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(worksheet, oiD.Address, "category");
                    }
                }

                // Protecting ListData blocks edits to the source lists that the dropdowns depend
                // on.
                sheets2.Protection.IsProtected = true;
                var _fileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";

                var memoryStream = new MemoryStream(package.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(memoryStream);
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = _fileName;
                httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
            }
        }

        /// <summary>
        /// filePath is expected to be relative to the upload folder and to contain at least one
        /// '/', because the download name uses the part after the first slash.
        /// </summary>
        public async Task<HttpResponseMessage> DownloadErrorFile(string filePath)
        {
            // A relative setting is mapped through the web application's path mapping, so the
            // folder can be configured either way.
            var fileUploadPath = ConfigurationManager.AppSettings["FileUploadPath"];
            if (!Path.IsPathRooted(fileUploadPath))
            {
                fileUploadPath = HttpContext.Current.Server.MapPath(fileUploadPath);
            }
            var fullPath = Path.Combine(fileUploadPath, filePath);
            // A path that resolves outside the upload folder, for example one with ".." segments,
            // gets a 400 response, and nothing is read or deleted.
            if (!IsInsideFolder(fileUploadPath, fullPath))
            {
                return Request.CreateResponse(HttpStatusCode.BadRequest);
            }
            // For "abc/ketqua.xlsx" the name becomes "KetQuaImport_ketqua.xlsx". A path without
            // '/' makes the index throw.
            var fileName = "KetQuaImport_" + filePath.Split('/')[1];
            // Reading all the bytes first lets the file be deleted below, while the response still
            // streams from memory.
            var memoryStream = new MemoryStream(File.ReadAllBytes(fullPath));

            var httpResponseMessage = Request.CreateResponse(HttpStatusCode.OK);
            httpResponseMessage.Content = new StreamContent(memoryStream);
            httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
            httpResponseMessage.Content.Headers.ContentDisposition.FileName = fileName;
            httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            // The file is removed before the response is returned, so each result file can be
            // downloaded only once.
            File.Delete(fullPath);
            return httpResponseMessage;

        }

        /// <summary>
        /// Both paths are normalized with GetFullPath before comparing, so relative segments are
        /// resolved first.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The prefix comparison ignores case, so paths that differ only in letter case count
            // as inside.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
