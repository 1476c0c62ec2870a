// Stand-in for Microsoft.ReportViewer.WebForms (not served; the RDLC renderer is not rebuilt): a plain ReportViewer with
// the members the code calls. LocalReport.Render ignores the .rdlc layout and returns an HTML page (which Excel and Word
// open) listing the report parameters and, per data source, a table of its rows' public simple properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public enum ProcessingMode { Local, Remote }

    public enum ZoomMode { Percent, PageWidth, FullPage }

    public class ReportViewer
    {
        public ProcessingMode ProcessingMode { get; set; }
        public LocalReport LocalReport { get; } = new LocalReport();
        public ZoomMode ZoomMode { get; set; }
        public int ZoomPercent { get; set; } = 100;
        public Unit Width { get; set; }
        public Unit Height { get; set; }
        public bool SizeToReportContent { get; set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value) { Name = name; Value = value; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value) { Name = name; Values = new List<string> { value }; }
        public string Name { get; set; }
        public List<string> Values { get; }
    }

    public class Warning { }

    public class LocalReport
    {
        private readonly List<ReportParameter> _parameters = new List<ReportParameter>();

        public string ReportPath { get; set; }
        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var p in parameters) { _parameters.RemoveAll(x => x.Name == p.Name); _parameters.Add(p); }
        }

        /// <summary>
        /// Does nothing in this stub, whereas the library's Refresh reprocesses the report; Render
        /// below reads the current parameters and data sources on each call anyway.
        /// </summary>
        public void Refresh() { }

        /// <summary>
        /// deviceInfo is ignored, and any format other than Excel or Word, PDF included, gives the
        /// HTML page where the library renders the named format.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            switch ((format ?? "").ToUpperInvariant())
            {
                case "EXCEL": mimeType = "application/vnd.ms-excel"; fileNameExtension = "xls"; break;
                case "WORD": mimeType = "application/msword"; fileNameExtension = "doc"; break;
                default: mimeType = "text/html"; fileNameExtension = "html"; break;
            }
            encoding = "utf-8";
            streams = new string[0];
            warnings = new Warning[0];
            string E(object v) => WebUtility.HtmlEncode(Convert.ToString(v));
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>").Append(E(ReportPath)).Append("</title></head><body><table>");
            foreach (var p in _parameters) html.Append("<tr><th>").Append(E(p.Name)).Append("</th><td>").Append(E(string.Join(", ", p.Values))).Append("</td></tr>");
            html.Append("</table>");
            foreach (var source in DataSources)
            {
                var rows = (source.Value as IEnumerable)?.Cast<object>().Where(r => r != null).ToList() ?? new List<object>();
                var columns = rows.Count == 0 ? new System.Reflection.PropertyInfo[0] : rows[0].GetType().GetProperties()
                    .Where(c => c.GetIndexParameters().Length == 0 && (c.PropertyType == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(c.PropertyType))).ToArray();
                html.Append("<h3>").Append(E(source.Name)).Append("</h3><table border=\"1\"><tr>");
                foreach (var c in columns) html.Append("<th>").Append(E(c.Name)).Append("</th>");
                foreach (var row in rows)
                {
                    html.Append("</tr><tr>");
                    foreach (var c in columns) html.Append("<td>").Append(E(c.GetValue(row))).Append("</td>");
                }
                html.Append("</tr></table>");
            }
            return Encoding.UTF8.GetBytes(html.Append("</body></html>").ToString());
        }
    }
}
