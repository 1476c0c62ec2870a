/*
 * Fills downloadable Excel import templates with per-cell input rules and sends each one back as a
 * file attachment. Each of the four methods opens the template at newFile with EPPlus and adds a
 * sheet named ListData. For rows 5 up to, but not including, the SO_DONG_EXCEL_MAU system
 * parameter, it attaches ValidateExcel rules to fixed columns of the worksheet at index 1, and
 * EPPlus list validations to pick-list columns. Two methods first fill ListData from repository
 * queries so their dropdowns can point at a cell range instead of inline values. Every method ends
 * by writing the package into the caller's HttpResponseMessage, which the caller then sends.
 */
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;
    using ZALVATIA.CSDLGIA.Data.Context;
    using ZALVATIA.CSDLGIA.Data.Dto;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
    using System.Net.Http;
    using System.IO;
    using System.Net.Http.Headers;
    using OfficeOpenXml;
    using ZALVATIA.Utils.Email;
    using OfficeOpenXml.Style;

    /// <summary>
    /// FileController
    /// </summary>
    public partial class FileController : BaseController
    {
        /// <summary>
        /// Builds the template variant where columns B through F of each row get only the "text"
        /// rule and no dropdown; the ListData sheet is added and protected but holds no entries.
        /// </summary>
        public void GetFileMauDoanhNghiepTDG(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (ExcelPackage package = new ExcelPackage(newFile))
            {
                List<string> lstdata = new List<string>()
                {
                    "Có",
                    "Không"
                };

                ExcelWorksheet mainSheet = package.Workbook.Worksheets[1];
                ExcelWorksheet sheetLookup = package.Workbook.Worksheets.Add("ListData");
                
                // A missing parameter falls back to "0", so the loop below runs zero times; a
                // non-integer value makes int.Parse throw before any response content is set. For
                // example, a value of 105 covers rows 5 to 104, that is 100 rows.
                int so_dong_mau = int.Parse((SystemParamterService.GetValue("SO_DONG_EXCEL_MAU")) ?? "0");
                // Rows above 5 are not touched, so whatever the template holds there gets no
                // validation from this loop.
                for (int dong = 5; dong < so_dong_mau; dong++)
                {
                    // Disposing the range object only releases the EPPlus range wrapper; the
                    // validation added through its address stays on the worksheet.
                    using (var range1 = mainSheet.Cells[("B" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells[("C" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells[("D" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells[("E" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells[("F" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }
                }
                // Only the lookup sheet is protected here; the protection settings of the main
                // sheet are not changed.
                sheetLookup.Protection.IsProtected = true;

                // The GUID makes each download name unique: for loaiDanhMuc "X" the name is
                // "DanhMucX" followed by a 36-character GUID and ".xlsx".
                var nameFile = "DanhMuc" + loaiDanhMuc + "" + Guid.NewGuid().ToString() + ".xlsx";
                // GetAsByteArray serializes the in-memory package, including the added sheet and
                // validations, without writing back to newFile, so the next call starts again from
                // the unchanged template on disk.
                MemoryStream mem = new MemoryStream(package.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(mem);
                // Attachment disposition plus an octet-stream content type makes a browser
                // download the bytes under nameFile instead of trying to display them.
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = nameFile;
                httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
            }
        }

        public void GetFileMauDoanhNghiepDKKK(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            using (ExcelPackage package = new ExcelPackage(newFile))
            {
                List<string> lstdata = new List<string>()
                {
                    "Có",
                    "Không"
                };


                   
                ExcelWorksheet mainSheet = package.Workbook.Worksheets[1];
                ExcelWorksheet sheetLookup = package.Workbook.Worksheets.Add("ListData");

                int so_dong_mau = int.Parse((SystemParamterService.GetValue("SO_DONG_EXCEL_MAU")) ?? "0");
                for (int dong = 5; dong < so_dong_mau; dong++)
                {
                    using (var range1 = mainSheet.Cells[("B" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells[("C" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells[("D" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells[("E" + dong.ToString())])
                    {
                        // This is an inline list validation: the lstdata strings are stored in the
                        // rule itself, so no lookup range is needed. The stop style makes Excel
                        // reject any entry not in the list and show the Error text.
                        var ddv = mainSheet.DataValidations.AddListValidation(range1.Address);
                        for(int i=0; i< lstdata.Count; i++)
                        {                            
                            ddv.Formula.Values.Add(lstdata[i].ToString());
                        }
                        ddv.ShowErrorMessage = true;
                        ddv.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        ddv.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        // The ValidateExcel "category" rule is applied to the same address after
                        // the list validation has been added.
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "category");
                    }

                    using (var range1 = mainSheet.Cells[("F" + dong.ToString())])
                    {
                        var ddv = mainSheet.DataValidations.AddListValidation(range1.Address);
                        for (int i = 0; i < lstdata.Count; i++)
                        {
                            ddv.Formula.Values.Add(lstdata[i].ToString());
                        }
                        ddv.ShowErrorMessage = true;
                        // Unlike column E, the information style only warns: the user can dismiss
                        // the message and keep a value that is not in the list.
                        ddv.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.information;
                        ddv.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "category");
                    }


                    // Column G uses the same inline list and warning-only style as column F.
                    using (var range1 = mainSheet.Cells[("G" + dong.ToString())])
                    {
                        var ddv = mainSheet.DataValidations.AddListValidation(range1.Address);
                        for (int i = 0; i < lstdata.Count; i++)
                        {
                            ddv.Formula.Values.Add(lstdata[i].ToString());
                        }
                        ddv.ShowErrorMessage = true;
                        ddv.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.information;
                        ddv.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "category");
                    }

                    using (var range1 = mainSheet.Cells[("H" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells[("I" + dong.ToString())])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }
                }
                sheetLookup.Protection.IsProtected = true;

                var nameFile = "DanhMuc" + loaiDanhMuc + "" + Guid.NewGuid().ToString() + ".xlsx";
                MemoryStream mem = new MemoryStream(package.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(mem);
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = nameFile;
                httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
            }
        }


        /// <summary>
        /// Get file mẫu hàng hóa dịch vụ đăng ký kê khai giá
        /// </summary>
        public void GetFileMauHangHoaDichVu(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {

            // Opens the template and adds dropdowns whose choices come from the database to
            // columns C and D; columns B, E and F get the NotNull and date rules instead.
            using (ExcelPackage package = new ExcelPackage(newFile))
            {
                // Loads only active rows (TRANG_THAI == 1) with the fixed code "0013", plus every
                // active unit of measure. ToList materializes both, so the Count and index lookups
                // below run in memory.
                var lstLHHDK = Repository.Filter<C_LOAI_HANG_HOA_DK_KK>(x => x.TRANG_THAI == 1 && x.MA_LOAI_HANG_HOA == "0013").ToList();
                var lstDVT = Repository.Filter<C_DON_VI_TINH>(x => x.TRANGTHAI == 1).ToList();

                List<string> lstdata = new List<string>()
                {
                    "Có",
                    "Không"
                };

                ExcelWorksheet mainSheet = package.Workbook.Worksheets[1];
                ExcelWorksheet sheetLookup = package.Workbook.Worksheets.Add("ListData");
                // coll takes the values 2, 4 and 6, meaning columns B, D and F. On the lookup
                // sheet these columns get width 40 and text wrapping; on the main sheet they get
                // wrapping only.
                for (int coll = 2; coll <= 6; coll = coll + 2)
                {
                    sheetLookup.Column(coll).Width = 40;
                    sheetLookup.Column(coll).Style.WrapText = true;
                    mainSheet.Column(coll).Style.WrapText = true;
                }

                // Row 1 of column B holds a header and rows 2 to Count+1 hold the entries, so the
                // item at list index k lands in row k+2. For example, three goods types fill B2,
                // B3 and B4, each written as its code and name joined by "-".
                for (int dong = 1; dong <= lstLHHDK.Count + 1; dong++)
                {
                    if (dong == 1)
                    {
                        sheetLookup.Cells["B" + dong.ToString()].Value = "Danh sách loại hàng hóa";
                        // GetColor is applied only to the header cell, not to the entries below
                        // it.
                        ValidateExcel.GetColor(sheetLookup, sheetLookup.Cells["B" + dong.ToString()].Address);
                    }
                    else
                    {
                        sheetLookup.Cells["B" + dong.ToString()].Value = lstLHHDK[dong - 2].MA_LOAI_HANG_HOA + "-" + lstLHHDK[dong - 2].TEN_LOAI_HANG_HOA;
                    }

                }

                for (int dong = 1; dong <= lstDVT.Count + 1; dong++)
                {
                    if (dong == 1)
                    {
                        sheetLookup.Cells["D" + dong.ToString()].Value = "Danh sách đơn vị tính";
                        ValidateExcel.GetColor(sheetLookup, sheetLookup.Cells["D" + dong.ToString()].Address);
                    }
                    else
                    {
                        // Units are listed by their numeric ID rather than by a code, again joined
                        // to the name with "-".
                        sheetLookup.Cells["D" + dong.ToString()].Value = lstDVT[dong - 2].ID.ToString() + "-" + lstDVT[dong - 2].TEN_DON_VI_TINH;
                    }

                }

                // Both range formulas cover only the entry rows, from row 2 to Count+1, prefixed
                // by the ListData sheet name, so the header is never offered as a choice. With
                // three goods types the first range spans B2 to B4.
                var firstSheetFormula = $"{sheetLookup.Name}!{sheetLookup.Cells["$B$2"].Address}:{sheetLookup.Cells["$B$" + (lstLHHDK.Count() + 1).ToString()].Address}";
                var sencondSheetFormula = $"{sheetLookup.Name}!{sheetLookup.Cells["$D$2"].Address}:{sheetLookup.Cells["$D$" + (lstDVT.Count() + 1).ToString()].Address}";
                int so_dong_mau = int.Parse((SystemParamterService.GetValue("SO_DONG_EXCEL_MAU")) ?? "0");

                // listColors is created here, but nothing below reads it or adds to it.
                var listColors = new List<string>();

                    

                for (int dong = 5; dong < so_dong_mau; dong++)
                {
                    // Column B gets the "NotNull" rule, whereas the other methods give their
                    // column B the "text" rule.
                    using (var range1 = mainSheet.Cells["B" + dong.ToString()])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "NotNull");
                    }

                    using (var range1 = mainSheet.Cells["C" + dong.ToString()])
                    {
                        var ddv = mainSheet.DataValidations.AddListValidation(range1.Address);
                        // Setting ExcelFormula instead of adding Values makes the dropdown read
                        // its options from the ListData range. The number of choices therefore
                        // follows the database query rather than a fixed list.
                        ddv.Formula.ExcelFormula = firstSheetFormula;
                        ddv.ShowErrorMessage = true;
                        ddv.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        ddv.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "category");
                    }

                    using (var range1 = mainSheet.Cells[("D" + dong.ToString())])
                    {
                        var ddv = mainSheet.DataValidations.AddListValidation(range1.Address);
                        // Column D draws its choices from the unit-of-measure range in column D of
                        // ListData, with the same stop style that rejects other values.
                        ddv.Formula.ExcelFormula = sencondSheetFormula;
                        ddv.ShowErrorMessage = true;
                        ddv.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        ddv.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "category");
                    }

                    using (var range1 = mainSheet.Cells["E" + dong.ToString()])
                    {
                        // Columns E and F both get the "date" rule.
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "date");
                    }
                    using (var range1 = mainSheet.Cells["F" + dong.ToString()])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "date");
                    }              
                }
                
                // Unlike the first two methods, this one leaves ListData unprotected before the
                // package is serialized.
                var nameFile = "DanhMuc" + loaiDanhMuc + "" + Guid.NewGuid().ToString() + ".xlsx";
                MemoryStream mem = new MemoryStream(package.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(mem);
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = nameFile;
                httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
            }
        }

        /// <summary>
        /// File mẫu nhà nước
        /// </summary>
        public void GetFileMauHangHoaDichVuNhaNuocDinhGia(FileInfo newFile, HttpResponseMessage httpResponseMessage, string loaiDanhMuc)
        {
            // Produces the template whose column D picks a price classification from ListData and
            // whose column E picks one of two status values from lstdata; columns B and C get the
            // "text" rule.
            using (ExcelPackage package = new ExcelPackage(newFile))
            {
                // Only active price classifications (TRANG_THAI == 1) are loaded. The OrderBy key
                // is the same constant for every row, so it imposes no ordering of its own.
                var lstLHHDK = (Repository.Filter<C_PHAN_LOAI_GIA>(x => x.TRANG_THAI == 1)).OrderBy(x => true).ToList();
                List<string> lstdata = new List<string>()
                {
                    "Khoá",
                    "Đang sử dụng"
                };

                ExcelWorksheet mainSheet = package.Workbook.Worksheets[1];
                ExcelWorksheet sheetLookup = package.Workbook.Worksheets.Add("ListData");
                // Uses the same column-width setup as the goods template, although only column B
                // of ListData is filled here.
                for (int coll = 2; coll <= 6; coll = coll + 2)
                {
                    sheetLookup.Column(coll).Width = 40;
                    sheetLookup.Column(coll).Style.WrapText = true;
                    mainSheet.Column(coll).Style.WrapText = true;
                }

                // The header goes in B1, then each classification is written as code-name in rows
                // 2 to Count+1.
                for (int dong = 1; dong <= lstLHHDK.Count + 1; dong++)
                {
                    if (dong == 1)
                    {
                        sheetLookup.Cells["B" + dong.ToString()].Value = "Danh sách phân loại giá";
                        ValidateExcel.GetColor(sheetLookup, sheetLookup.Cells["B" + dong.ToString()].Address);
                    }
                    else
                    {
                        sheetLookup.Cells["B" + dong.ToString()].Value = lstLHHDK[dong - 2].MA_PHAN_LOAI_GIA + "-" + lstLHHDK[dong - 2].TEN_PHAN_LOAI_GIA;
                    }
                }
               

                // The formula spans only the entry rows of column B; for example, five
                // classifications give rows 2 to 6.
                var firstSheetFormula = $"{sheetLookup.Name}!{sheetLookup.Cells["$B$2"].Address}:{sheetLookup.Cells["$B$" + (lstLHHDK.Count() + 1).ToString()].Address}";
                // As in the other methods, a missing SO_DONG_EXCEL_MAU means no rows get
                // validation, because the loop bound becomes 0.
                int so_dong_mau = int.Parse((SystemParamterService.GetValue("SO_DONG_EXCEL_MAU")) ?? "0");

                for (int dong = 5; dong < so_dong_mau; dong++)
                {
                    using (var range1 = mainSheet.Cells["B" + dong.ToString()])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells["C" + dong.ToString()])
                    {
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "text");
                    }

                    using (var range1 = mainSheet.Cells["D" + dong.ToString()])
                    {
                        var ddv = mainSheet.DataValidations.AddListValidation(range1.Address);
                        // Column D's dropdown reads from the ListData range, so changing the
                        // active classifications in the database changes the choices without
                        // editing the template.
                        ddv.Formula.ExcelFormula = firstSheetFormula;
                        ddv.ShowErrorMessage = true;
                        ddv.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        ddv.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "category");
                    }

                    using (var range1 = mainSheet.Cells[("E" + dong.ToString())])
                    {
                        // Column E uses an inline two-value list with the stop style, so typed
                        // values outside lstdata are rejected.
                        var ddv = mainSheet.DataValidations.AddListValidation(range1.Address);
                        for (int i = 0; i < lstdata.Count; i++)
                        {
                            ddv.Formula.Values.Add(lstdata[i].ToString());
                        }
                        ddv.ShowErrorMessage = true;
                        ddv.ErrorStyle = OfficeOpenXml.DataValidation.ExcelDataValidationWarningStyle.stop;
                        ddv.Error = "Vui lòng chọn dữ liệu từ danh sách";
                        ValidateExcel.GetDataValidation(mainSheet, range1.Address, "category");
                    }
                }

                // The response is set up as in the other methods: a unique GUID file name,
                // attachment disposition and octet-stream content, written into the message the
                // caller passed in.
                var nameFile = "DanhMuc" + loaiDanhMuc + "" + Guid.NewGuid().ToString() + ".xlsx";
                MemoryStream mem = new MemoryStream(package.GetAsByteArray());
                httpResponseMessage.Content = new StreamContent(mem);
                httpResponseMessage.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment");
                httpResponseMessage.Content.Headers.ContentDisposition.FileName = nameFile;
                httpResponseMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                package.Dispose();
            }
        }
    }
}
