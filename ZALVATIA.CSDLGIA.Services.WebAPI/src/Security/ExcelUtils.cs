using System.Net;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Security
{
    /// <summary>
    /// Downloads a file (e.g. an import template) that a web server publishes.
    /// </summary>
    public static class ExcelUtils
    {
        public static WebFile GetFilebyUrl(string url)
        {
            using (var client = new WebClient())
            {
                return new WebFile { RawContent = client.DownloadData(url) };
            }
        }
    }

    public class WebFile
    {
        public byte[] RawContent { get; set; }
    }
}
