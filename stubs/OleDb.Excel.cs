// Stand-in for the Jet/ACE OLE DB Excel driver behind System.Data.OleDb (no such driver on this machine, and Mono's
// OleDb has no provider): OleDbDataAdapter("SELECT * FROM [Sheet$]", "...data source=FILE;...") fills a DataSet table
// from that sheet of a real .xlsx read with EPPlus; the first row gives the column names, blank rows are skipped.
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OfficeOpenXml;

namespace Stubs.OleDb
{
    public class OleDbDataAdapter
    {
        private readonly string _sheet, _file;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            _sheet = Regex.Match(selectCommandText, @"\[(.*?)\$?\]").Groups[1].Value;
            _file = Regex.Match(selectConnectionString, @"data source\s*=\s*([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            var table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
            using (var package = new ExcelPackage(new FileInfo(_file)))
            {
                var sheet = package.Workbook.Worksheets[_sheet];
                if (sheet == null || sheet.Dimension == null) throw new DataException("Sheet " + _sheet + "$ not found in " + _file);
                int rows = sheet.Dimension.End.Row, cols = sheet.Dimension.End.Column;
                for (int c = 1; c <= cols; c++) table.Columns.Add(sheet.Cells[1, c].Text.Trim() is var name && name != "" ? name : "F" + c);
                for (int r = 2; r <= rows; r++)
                {
                    var values = Enumerable.Range(1, cols).Select(c => (object)sheet.Cells[r, c].Text).ToArray();
                    if (values.Any(v => (string)v != "")) table.Rows.Add(values);
                }
            }
            return table.Rows.Count;
        }
    }
}
