/*
 * Builds downloadable Excel import templates for several catalog types. Each method opens a
 * template workbook, adds in-cell validation and writes the result into an HTTP response supplied
 * by the caller. Every method follows the same path: open the FileInfo as an ExcelPackage, take
 * the worksheet at index 1 as the data-entry sheet, and sometimes write a lookup list into a new
 * ListData sheet. It then attaches list or ValidateExcel validations to a block of rows and
 * serializes the package into the response as an attachment. Nothing is returned, so the response
 * object is the only output. The row bound is either fixed or read from the SO_DONG_EXCEL_MAU
 * system parameter.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using log4net;
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public partial class FileController : BaseController
    {
        /// <summary>
        /// Gives each row two dropdowns. Column F gets a short fixed list embedded in the
        /// validation itself. Column K gets a longer list that is first written to the ListData
        /// sheet and then referenced by range. Unlike the other methods here, the row bound is
        /// hard-coded rather than read from system parameters, and ListData is left unprotected.
        /// </summary>
        public void GetFileMauLoaiTaiSanBaoCaoGCTT(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var excelPackage = new ExcelPackage(newFile))
            {
                // Short enough to embed directly as explicit values in the column F validation.
                List<string> lstNguoiThucHien = new List<string>()
                {
                    "Giá bán buôn",
                    "Giá bán lẻ",
                    "Giá kê khai",
                    "Giá đăng ký"
                };
                // Written into ListData column B instead of being embedded, because Excel caps an
                // explicit list validation at 255 characters and these entries together run well
                // past that.
                List<string> lstNguonThongTin = new List<string>()
                {
                    "Tự điều tra",
                    "Hợp đồng mua tin",
                    "Do cơ quan, đơn vị quản lý nhà nước có liên quan cung cấp/báo cáo theo quy định",
                    "Từ thống kê đăng ký giá, kê khai giá, thông báo giá của doanh nghiệp",
                    "Các nguồn thông tin khác",
                    "Công bố giá liên Sở TC - XD",
                    "Quyết định phê duyệt phương án giá của UBND tỉnh",
                    "Bảng giá thuốc của Bảo hiểm XH tỉnh",
                    "Niêm yết giá tại Bệnh viện",
                    "Nghị quyết 12/2016/NQ-HĐND của HĐND tỉnh",
                    "Thống kê giá kê khai của các doanh nghiệp"
                };
                // The K-column formula refers to this sheet by the literal name "ListData", so
                // renaming it here without changing the formula string would break every dropdown
                // that uses it.
                var workSheetListData = excelPackage.Workbook.Worksheets.Add("ListData");
                // Worksheets.Add appends ListData after the existing sheets, so this index still
                // reaches the template's own data-entry sheet.
                var workSheet0 = excelPackage.Workbook.Worksheets[1];

                // Steps i through 2, 4 and 6, so columns B, D and F are widened to 40 on ListData
                // and set to wrap on both sheets.
                for (var i = 2; i <= 6; i = i + 2)
                {
                    workSheetListData.Column(i).Width = 40;
                    workSheetListData.Column(i).Style.WrapText = true;
                    workSheet0.Column(i).Style.WrapText = true;
                }

                // Row 1 holds a header, and list item i-2 lands in row i, so the 11 entries fill
                // B2 through B12; the bound is Count + 1 to account for the header row.
                for (int i = 1; i <= lstNguonThongTin.Count + 1; i++)
                {
                    if (i == 1)
                    {
                        workSheetListData.Cells["B" + i.ToString()].Value = "Nguồn thông tin";
                        ValidateExcel.GetColor(workSheetListData, workSheetListData.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        workSheetListData.Cells["B" + i.ToString()].Value = lstNguonThongTin[i - 2];
                    }
                }
                // Absolute range covering exactly the written items, from B2 to B(Count + 1). With
                // 11 entries it ends at B12, and the header in B1 is never offered as a choice.
                // Adding or removing entries in the list adjusts this range automatically.
                var str = "ListData!" + workSheetListData.Cells["$B$2"].Address + ":" + workSheetListData.Cells["$B$" + (lstNguonThongTin.Count() + 1).ToString()].Address;
                // Exclusive upper bound: rows 7 through 157 receive validation, 151 rows in all.
                var c_soDongExcelMau = 158;
                for (int i = 7; i < c_soDongExcelMau; i++)
                {
                    // ExcelRange is disposable, hence the using block around each cell; a separate
                    // validation is added per cell rather than one for the whole column block.
                    using (var range = workSheet0.Cells["F" + i.ToString()])
                    {
                        var valid2 = workSheet0.DataValidations.AddListValidation(range.Address);
                        for (int j = 0; j < lstNguoiThucHien.Count; j++)
                        {
                            valid2.Formula.Values.Add(lstNguoiThucHien[j].ToString());
                        }
                        valid2.ShowErrorMessage = true;
                        // Stop style rejects a typed value that is not in the list, instead of
                        // merely warning about it.
                        valid2.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        valid2.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "category");
                    }
                    using (var range = workSheet0.Cells["K" + i.ToString()])
                    {
                        var valid2 = workSheet0.DataValidations.AddListValidation(range.Address);
                        // Assigning ExcelFormula instead of Values makes Excel read the choices
                        // from the ListData range when the workbook is opened.
                        valid2.Formula.ExcelFormula = str;
                        valid2.ShowErrorMessage = true;
                        valid2.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        valid2.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "category");
                    }

                }
                // The GUID makes each generated file name unique, so repeated downloads of the
                // same catalog type do not collide.
                string returnFileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";
                // GetAsByteArray serializes the package in memory. Copying the bytes into a new
                // MemoryStream lets the response content outlive the package, which is disposed
                // when the using block ends.
                var stream = new MemoryStream(excelPackage.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(stream);
                // An attachment disposition with a file name makes the browser save the file
                // rather than display it; octet-stream marks the content as generic binary.
                httpResponseMessage.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = returnFileName;
                httpResponseMessage.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                excelPackage.Dispose();
            }
        }

        /// <summary>
        /// Column D gets a dropdown of C_DIA_BAN records loaded from the repository, column E gets
        /// a fixed two-item choice, and columns B and C get text validation through ValidateExcel.
        /// Data rows start at row 4 and stop one below the configured SO_DONG_EXCEL_MAU.
        /// </summary>
        public void GetFileMauDonViCongTac(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var excelPackage = new ExcelPackage(newFile))
            {
                // Only records whose CAP equals 0 are loaded, and each becomes one dropdown entry
                // in ListData.
                var lstDvtp = Repository.Filter<C_DIA_BAN>(x => x.CAP == 0).ToList();
                List<string> lstDonGiaAD = new List<string>()
                {
                    "Dùng chung",
                    "Giá các loại đất"
                };
                var workSheet0 = excelPackage.Workbook.Worksheets[1];
                var workSheetListData = excelPackage.Workbook.Worksheets.Add("ListData");
                for (var i = 2; i <= 6; i = i + 2)
                {
                    workSheetListData.Column(i).Width = 40;
                    workSheetListData.Column(i).Style.WrapText = true;
                    workSheet0.Column(i).Style.WrapText = true;
                }
                for (int i = 1; i <= lstDvtp.Count + 1; i++)
                {
                    if (i == 1)
                    {
                        workSheetListData.Cells["B" + i.ToString()].Value = "Danh sách tỉnh thành phố";
                        ValidateExcel.GetColor(workSheetListData, workSheetListData.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        // Each entry joins MA_DIA_BAN and TEN_DIA_BAN with a hyphen, so the value
                        // selected into a cell carries both fields.
                        workSheetListData.Cells["B" + i.ToString()].Value = lstDvtp[i - 2].MA_DIA_BAN + "-" + lstDvtp[i - 2].TEN_DIA_BAN;
                    }
                }
                var str = "ListData!" + workSheetListData.Cells["$B$2"].Address + ":" + workSheetListData.Cells["$B$" + (lstDvtp.Count() + 1).ToString()].Address;
                // If GetValue returns null, the fallback "0" makes the row loop run zero times, so
                // no row validations are added. A non-numeric value makes int.Parse throw
                // FormatException before any response content is set.
                var c_soDongExcelMau = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                // Exclusive bound: with the parameter at 100, rows 4 through 99 are validated.
                for (int i = 4; i < c_soDongExcelMau; i++)
                {
                    using (var range = workSheet0.Cells["B" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                    using (var range = workSheet0.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                    using (var range = workSheet0.Cells["D" + i.ToString()])
                    {
                        var valid2 = workSheet0.DataValidations.AddListValidation(range.Address);
                        valid2.Formula.ExcelFormula = str;
                        valid2.ShowErrorMessage = true;
                        valid2.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        valid2.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "category");
                    }
                    using (var range = workSheet0.Cells["E" + i.ToString()])
                    {
                        // Both values are short, so they are embedded directly and this dropdown
                        // needs no ListData column.
                        var valid2 = workSheet0.DataValidations.AddListValidation(range.Address);
                        for (int j = 0; j < lstDonGiaAD.Count; j++)
                        {
                            valid2.Formula.Values.Add(lstDonGiaAD[j].ToString());
                        }
                        valid2.ShowErrorMessage = true;
                        valid2.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        valid2.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "category");
                    }

                }
                // Protecting ListData stops users from editing or clearing in Excel the cells that
                // the D-column dropdown reads from.
                workSheetListData.Protection.IsProtected = true;
                string returnFileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";
                var stream = new MemoryStream(excelPackage.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(stream);
                httpResponseMessage.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = returnFileName;
                httpResponseMessage.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                excelPackage.Dispose();
            }
        }
        /// <summary>
        /// Adds only text validation to columns B and C, for rows 4 up to one below the configured
        /// row count. It creates no lookup sheet, so the template goes out with only its original
        /// worksheets.
        /// </summary>
        public void GetFileMauDonViYeuCauTDG(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var excelPackage = new ExcelPackage(newFile))
            {
                var workSheet0 = excelPackage.Workbook.Worksheets[1];
                // Same parameter handling as the other methods: a null value yields 0 and skips
                // the loop entirely.
                var c_soDongExcelMau = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (int i = 4; i < c_soDongExcelMau; i++)
                {
                    using (var range = workSheet0.Cells["B" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                    using (var range = workSheet0.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                }
                string returnFileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";
                var stream = new MemoryStream(excelPackage.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(stream);
                httpResponseMessage.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = returnFileName;
                httpResponseMessage.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                excelPackage.Dispose();
            }
        }
        /// <summary>
        /// Column D gets a dropdown of C_LOAI_TAI_SAN records with TRANG_THAI equal to 1, written
        /// to a protected ListData sheet, and columns B and C get text validation for the
        /// configured rows.
        /// </summary>
        public void GetFileMauNhomTaiSan(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var excelPackage = new ExcelPackage(newFile))
            {
                var lstLoaiTS = Repository.Filter<C_LOAI_TAI_SAN>(x => x.TRANG_THAI == 1).ToList();

                var workSheet0 = excelPackage.Workbook.Worksheets[1];
                var workSheetListData = excelPackage.Workbook.Worksheets.Add("ListData");
                for (var i = 2; i <= 6; i = i + 2)
                {
                    workSheetListData.Column(i).Width = 40;
                    workSheetListData.Column(i).Style.WrapText = true;
                    workSheet0.Column(i).Style.WrapText = true;
                }
                for (int i = 1; i <= lstLoaiTS.Count + 1; i++)
                {
                    if (i == 1)
                    {
                        workSheetListData.Cells["B" + i.ToString()].Value = "Danh sách loại tài sản";
                        ValidateExcel.GetColor(workSheetListData, workSheetListData.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        // The id is converted with ToString and joined to TEN_LOAI_TAI_SAN by a
                        // hyphen; for example, an id of 5 gives "5-" followed by the name.
                        workSheetListData.Cells["B" + i.ToString()].Value = lstLoaiTS[i - 2].LOAI_TAI_SAN_ID.ToString() + "-" + lstLoaiTS[i - 2].TEN_LOAI_TAI_SAN;
                    }
                }
                var str = "ListData!" + workSheetListData.Cells["$B$2"].Address + ":" + workSheetListData.Cells["$B$" + (lstLoaiTS.Count() + 1).ToString()].Address;
                var c_soDongExcelMau = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (int i = 4; i < c_soDongExcelMau; i++)
                {
                    using (var range = workSheet0.Cells["B" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                    using (var range = workSheet0.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                    using (var range = workSheet0.Cells["D" + i.ToString()])
                    {
                        var valid2 = workSheet0.DataValidations.AddListValidation(range.Address);
                        valid2.Formula.ExcelFormula = str;
                        valid2.ShowErrorMessage = true;
                        valid2.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        valid2.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "category");
                    }
                }
                // Set only after every ListData cell has been written, so Excel users cannot
                // change the lookup range behind the D-column dropdown.
                workSheetListData.Protection.IsProtected = true;
                string returnFileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";
                var stream = new MemoryStream(excelPackage.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(stream);
                httpResponseMessage.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = returnFileName;
                httpResponseMessage.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                excelPackage.Dispose();
            }
        }

        /// <summary>
        /// Same flow as the C_LOAI_TAI_SAN template, except that the column D dropdown lists
        /// C_NHAN_HIEU records with TRANG_THAI equal to 1, each shown as MA_NHAN_HIEU and
        /// TEN_NHAN_HIEU joined by a hyphen.
        /// </summary>
        public void GetFileMauKieuLoai(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var excelPackage = new ExcelPackage(newFile))
            {
                // Uses the Filter overload that takes an array of predicates, here holding a
                // single condition.
                var lstNhanHieu = Repository.Filter<C_NHAN_HIEU>(new Expression<Func<C_NHAN_HIEU, bool>>[] { x => x.TRANG_THAI == 1}).ToList();

                var workSheet0 = excelPackage.Workbook.Worksheets[1];
                var workSheetListData = excelPackage.Workbook.Worksheets.Add("ListData");
                for (var i = 2; i <= 6; i = i + 2)
                {
                    workSheetListData.Column(i).Width = 40;
                    workSheetListData.Column(i).Style.WrapText = true;
                    workSheet0.Column(i).Style.WrapText = true;
                }
                for (int i = 1; i <= lstNhanHieu.Count + 1; i++)
                {
                    if (i == 1)
                    {
                        workSheetListData.Cells["B" + i.ToString()].Value = "Danh sách nhãn hiệu";
                        ValidateExcel.GetColor(workSheetListData, workSheetListData.Cells["B" + i.ToString()].Address);
                    }
                    else
                    {
                        workSheetListData.Cells["B" + i.ToString()].Value = lstNhanHieu[i - 2].MA_NHAN_HIEU + "-" + lstNhanHieu[i - 2].TEN_NHAN_HIEU;
                    }
                }
                // Built after the list is written, so Count + 1 matches the last filled row of
                // column B.
                var str = "ListData!" + workSheetListData.Cells["$B$2"].Address + ":" + workSheetListData.Cells["$B$" + (lstNhanHieu.Count() + 1).ToString()].Address;
                var c_soDongExcelMau = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (int i = 4; i < c_soDongExcelMau; i++)
                {
                    using (var range = workSheet0.Cells["B" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                    using (var range = workSheet0.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                    using (var range = workSheet0.Cells["D" + i.ToString()])
                    {
                        var valid2 = workSheet0.DataValidations.AddListValidation(range.Address);
                        valid2.Formula.ExcelFormula = str;
                        valid2.ShowErrorMessage = true;
                        valid2.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        valid2.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "category");
                    }
                }
                // Locks the lookup sheet in Excel so the entries the dropdown reads from stay as
                // written.
                workSheetListData.Protection.IsProtected = true;
                string returnFileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";
                var stream = new MemoryStream(excelPackage.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(stream);
                httpResponseMessage.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = returnFileName;
                httpResponseMessage.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                excelPackage.Dispose();
            }
        }
        /// <summary>
        /// Applies only text validation to columns B and C and adds no ListData sheet. Its steps
        /// match GetFileMauDonViYeuCauTDG line for line, so the two methods differ only in the
        /// loaiDanhMuc the caller passes into the file name.
        /// </summary>
        public void GetFileMauLoaiTaiSan(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (var excelPackage = new ExcelPackage(newFile))
            {
                var workSheet0 = excelPackage.Workbook.Worksheets[1];
                var c_soDongExcelMau = int.Parse(SystemParamterService.GetValue("SO_DONG_EXCEL_MAU") ?? "0");
                for (int i = 4; i < c_soDongExcelMau; i++)
                {
                    using (var range = workSheet0.Cells["B" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                    using (var range = workSheet0.Cells["C" + i.ToString()])
                    {
                        ValidateExcel.GetDataValidation(workSheet0, range.Address, "text");
                    }
                }
                // loaiDanhMuc is the only part of the name the caller controls, placed between the
                // fixed "DanhMuc" prefix and the GUID.
                string returnFileName = "DanhMuc" + loaiDanhMuc + Guid.NewGuid().ToString() + ".xlsx";
                var stream = new MemoryStream(excelPackage.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(stream);
                httpResponseMessage.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = returnFileName;
                httpResponseMessage.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                excelPackage.Dispose();
            }
        }
    }
}
