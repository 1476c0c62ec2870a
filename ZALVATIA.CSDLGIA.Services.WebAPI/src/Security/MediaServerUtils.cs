using System.IO;
using System.Net;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Security
{
    /// <summary>
    /// Fetches a file from the media server into a local temporary file and returns its path.
    /// </summary>
    public static class MediaServerUtils
    {
        public static string GetFile(string url)
        {
            var path = Path.GetTempFileName();
            using (var client = new WebClient())
            {
                client.DownloadFile(url, path);
            }
            return path;
        }
    }
}
