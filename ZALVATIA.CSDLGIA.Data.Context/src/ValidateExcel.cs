/*
 * Static EPPlus helpers that prepare a worksheet for data entry. One method takes a range and a
 * type keyword, then locks or unlocks the cells and attaches a number format and an Excel
 * data-validation rule. The others add a cell comment, paint a range orange, or write locked grey
 * formula cells built from columns E, F and G of a given row. Locking only stops edits once sheet
 * protection is turned on, and none of these methods turns it on. Every method writes straight
 * into the worksheet passed in and returns nothing.
 */
using OfficeOpenXml;
using OfficeOpenXml.DataValidation;
using OfficeOpenXml.Style;
using System;
using System.Drawing;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class ValidateExcel
    {
        /// <summary>
        /// Matches type case-sensitively. An unknown keyword or null matches no case and leaves the
        /// range unchanged. Every branch except label unlocks the cells, and most branches also add
        /// a new validation on ExcelAddress each time they run.
        /// </summary>
        public static void GetDataValidation(ExcelWorksheet worksheet, string ExcelAddress, string type)
        {
            switch (type)
            {
                case "label":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = true;
                        break;
                    }
                case "text":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = false;
                        break;
                    }
                // The format groups thousands and shows two decimals, so 1234.5 displays as
                // 1,234.50. The decimal rule rejects negative values and anything above
                // 999,999,999,999,999.
                case "number":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = false;
                        worksheet.Cells[ExcelAddress].Style.Numberformat.Format = "#,##0.00";

                        var validation = worksheet.DataValidations.AddDecimalValidation(ExcelAddress);
                        validation.Operator = ExcelDataValidationOperator.between;
                        validation.Formula.Value = 0;
                        validation.Formula2.Value = 999999999999999;
                        validation.Error = "Dữ liệu chỉ được nhập số từ 0 đến 999,999,999,999,999";
                        validation.ShowErrorMessage = true;
                        break;
                    }
                // Same bounds as number, but shown with one decimal place, so 2.36 displays as 2.4
                // while the cell still stores 2.36.
                case "numberfloat":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = false;
                        worksheet.Cells[ExcelAddress].Style.Numberformat.Format = "0.0";
                        var validation = worksheet.DataValidations.AddDecimalValidation(ExcelAddress);
                        validation.Operator = ExcelDataValidationOperator.between;
                        validation.Formula.Value = 0;
                        validation.Formula2.Value = 999999999999999;
                        validation.Error = "Dữ liệu chỉ được nhập số từ 0 đến 999,999,999,999,999";
                        validation.ShowErrorMessage = true;
                        break;
                    }

                // The format "#" shows a whole number with no separators, so 2024 displays as
                // 2024. The rule is the same wide decimal range, from 0 to 999,999,999,999,999.
                case "year":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = false;
                        worksheet.Cells[ExcelAddress].Style.Numberformat.Format = "#";
                        var validation = worksheet.DataValidations.AddDecimalValidation(ExcelAddress);
                        validation.Operator = ExcelDataValidationOperator.between;
                        validation.Formula.Value = 0;
                        validation.Formula2.Value = 999999999999999;
                        validation.Error = "Dữ liệu chỉ được nhập số từ 0 đến 999,999,999,999,999";
                        validation.ShowErrorMessage = true;
                        break;
                    }
                // Only unlocks the cells; this branch adds no list and no validation rule.
                case "category":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = false;

                        break;
                    }
                // Shows dates as day/month/year and accepts values between 1000-01-01 01:00 and
                // 9999-12-31 10:00.
                case "date":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = false;
                        worksheet.Cells[ExcelAddress].Style.Numberformat.Format = "dd/MM/yyyy";
                        var validation = worksheet.DataValidations.AddDateTimeValidation(ExcelAddress);
                        validation.ShowErrorMessage = true;
                        validation.Error = "Định dạng ngày tháng dd/MM/yyyy (ngày, tháng, năm)";
                        validation.Operator = ExcelDataValidationOperator.between;
                        validation.Formula.Value = new DateTime(1000, 01, 01, 01, 0, 0);
                        validation.Formula2.Value = new DateTime(9999, 12, 31, 10, 0, 0);
                        break;
                    }
                // Uses the same date bounds as date but sets no number format. The cell therefore
                // keeps whatever display format it already has, which is what its error text asks
                // users to follow.
                case "dated":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = false;
                        var validation = worksheet.DataValidations.AddDateTimeValidation(ExcelAddress);
                        validation.ShowErrorMessage = true;
                        validation.Error = "Nhập đúng ngày theo định dạng của máy tính";
                        validation.Operator = ExcelDataValidationOperator.between;
                        validation.Formula.Value = new DateTime(1000, 01, 01, 01, 0, 0);
                        validation.Formula2.Value = new DateTime(9999, 12, 31, 10, 0, 0);

                        break;
                    }
                // Requires a text length between 1 and 1,000,000,000 characters, so an entry of
                // zero length fails the rule.
                case "NotNull":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = false;
                        var validation = worksheet.DataValidations.AddTextLengthValidation(ExcelAddress);
                        validation.ShowErrorMessage = true;
                        validation.Error = "Trường này là bắt buộc";
                        validation.Operator = ExcelDataValidationOperator.between;
                        validation.Formula.Value = 1;
                        validation.Formula2.Value = 1000000000;

                        break;
                    }
                // Whole-number rule from 0 to 1,000,000,000 with no number format set, so an entry
                // such as 2.5 is rejected.
                case "numberInt":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = false;
                        var validation = worksheet.DataValidations.AddIntegerValidation(ExcelAddress);
                        validation.Operator = ExcelDataValidationOperator.between;
                        validation.Formula.Value = 0;
                        validation.Formula2.Value = 1000000000;
                        validation.Error = "Dữ liệu chỉ được nhập số từ 0 đến 1000000000";
                        validation.ShowErrorMessage = true;
                        break;
                    }
            }
        }
        /// <summary>
        /// Adds a comment with the warning text and author au to the cells in Rng. AutoFit then
        /// sizes the comment box to fit its text.
        /// </summary>
        public static void GetWarning(ExcelWorksheet worksheet, ExcelRange Rng, string warning, string au)
        {
            // ghi chú
            var comment = worksheet.Comments.Add(Rng, warning, au);
            comment.AutoFit = true;
        }
        /// <summary>
        /// Sets the fill pattern to Solid before the colour, because the background colour only
        /// shows over a solid pattern.
        /// </summary>
        public static void GetColor(ExcelWorksheet worksheet, string ExcelAddress)
        {
            worksheet.Cells[ExcelAddress].Style.Fill.PatternType = ExcelFillStyle.Solid;
            worksheet.Cells[ExcelAddress].Style.Fill.BackgroundColor.SetColor(Color.Orange);

        }
        /// <summary>
        /// Writes a locked, dark-grey formula cell at ExcelAddress that reads other cells in row
        /// vitri. The type keyword picks the formula, and an unknown keyword leaves the sheet
        /// unchanged.
        /// </summary>
        public static void SumDataExel(ExcelWorksheet worksheet, string ExcelAddress, string type, int vitri)
        {
            switch (type)
            {
                case "autoSumNumber":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = true;
                        worksheet.Cells[ExcelAddress].Style.Numberformat.Format = "#,##0.00";
                        worksheet.Cells[ExcelAddress].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        worksheet.Cells[ExcelAddress].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
                        var validation = worksheet.DataValidations.AddDecimalValidation(ExcelAddress);
                        validation.Operator = ExcelDataValidationOperator.between;
                        validation.Formula.Value = 0;
                        validation.Formula2.Value = 999999999999999;
                        // Absolute difference of columns F and E in the same row. For example,
                        // vitri 5 gives =ABS(F5-E5), so E5=100 and F5=80 give 20. Address turns
                        // each cell reference back into plain text for the formula.
                        worksheet.Cells[ExcelAddress].Formula = "=ABS(" + worksheet.Cells["F" + vitri.ToString()].Address + "-" + worksheet.Cells["E" + vitri.ToString()].Address + ")";
                        validation.Error = "Dữ liệu chỉ được nhập số từ 0 đến 999,999,999,999,999";
                        validation.ShowErrorMessage = true;
                        break;
                    }
                case "autoSumValue":
                    {
                        worksheet.Cells[ExcelAddress].Style.Locked = true;
                        worksheet.Cells[ExcelAddress].Style.Fill.PatternType = ExcelFillStyle.Solid;
                        worksheet.Cells[ExcelAddress].Style.Fill.BackgroundColor.SetColor(Color.DarkGray);
                        worksheet.Cells[ExcelAddress].Style.Numberformat.Format = "#0.00%";
                        // Ratio of G to E shown as a percentage, with a guard against division by
                        // zero. For example, vitri 7 gives =IF(E7<>0,(G7/E7),0), so G7=20 and
                        // E7=80 show 25.00%, while E7=0 shows 0.00%.
                        worksheet.Cells[ExcelAddress].Formula = "=IF(E" + vitri.ToString() + "<>0,(G" + vitri.ToString() + "/E" + vitri.ToString() + "),0)";
                        var validation = worksheet.DataValidations.AddDecimalValidation(ExcelAddress);
                        validation.Formula.Value = 0;
                        validation.Formula2.Value = 999999999999999;
                        validation.Error = "Dữ liệu chỉ được nhập số từ 0 đến 999,999,999,999,999";
                        validation.ShowErrorMessage = true;
                        break;
                    }
            }
        }
    }
}
