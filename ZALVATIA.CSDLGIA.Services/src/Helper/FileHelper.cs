/*
 * Saves file bytes under a per-day subfolder of an upload or temp root, reads them back, and
 * provides two query helpers. Each save picks a root: the argument, or else an app setting. A
 * relative root is mapped through HttpContext.Current, so it needs a live web request. The save
 * then creates the day folder, builds a distinct name and checks through EnsureInsideRoot that the
 * target stays under the root before writing. The base64 overloads strip a header and pass the
 * bytes on, and both reads use the same containment check.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Linq;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto.Audit;

namespace ZALVATIA.CSDLGIA.Services.Helper
{
    public class FileHelper
    {
        /// <summary>
        /// Returns the root-relative path (day folder plus a "yyyyMMdd_THHmmssZ_" stamp and the
        /// given name), which ReadFile accepts as filePath. In that pattern T and Z are literal
        /// characters, not time fields.
        /// </summary>
        public static string SaveFile(byte[] fileData, string fileName, string rootPath = null)
        {
            if (rootPath == null)
            {
                rootPath = ConfigurationManager.AppSettings["FileUploadPath"];
            }
            if (!Path.IsPathRooted(rootPath))
            {
                rootPath = HttpContext.Current.Server.MapPath(rootPath);
            }

            string folderName = DateTime.Today.ToString("yyyy_MM_dd") + "/";

            if (!Directory.Exists(Path.Combine(rootPath + folderName)))
            {
                Directory.CreateDirectory(Path.Combine(rootPath + folderName));
            }

            string strFilePath = folderName + DateTime.Now.ToString("yyyyMMdd_THHmmssZ") + "_" + fileName;
            string targetPath = Path.Combine(rootPath, strFilePath);
            // Checked after combining, so a fileName with ..\ segments or a rooted path is
            // rejected with UnauthorizedAccessException before anything is written. Path.Combine
            // returns a rooted second argument unchanged.
            EnsureInsideRoot(rootPath, targetPath);
            File.WriteAllBytes(targetPath, fileData);
            return strFilePath;
        }

        /// <summary>
        /// Same steps as SaveFile but under FileTempPath, with a backslash day folder and a GUID
        /// prefix, so repeated names get distinct paths. Unlike SaveFile it returns the full path,
        /// not the root-relative one.
        /// </summary>
        public static string SaveTempFile(byte[] fileData, string fileName, string rootPath = null)
        {
            if (rootPath == null)
            {
                rootPath = ConfigurationManager.AppSettings["FileTempPath"];
            }
            if (!Path.IsPathRooted(rootPath))
            {
                rootPath = HttpContext.Current.Server.MapPath(rootPath);
            }

            string folderName = DateTime.Today.ToString("yyyy_MM_dd") + "\\";

            if (!Directory.Exists(Path.Combine(rootPath + folderName)))
            {
                Directory.CreateDirectory(Path.Combine(rootPath + folderName));
            }

            string strFilePath = folderName + Guid.NewGuid().ToString() + "_" + fileName;
            string newFilePath = Path.Combine(rootPath, strFilePath);
            EnsureInsideRoot(rootPath, newFilePath);
            File.WriteAllBytes(newFilePath, fileData);
            return newFilePath;
        }

        /// <summary>
        /// Everything up to and including the first comma is dropped, which removes a data URL
        /// header such as data:image/png;base64, and text that is not valid base64 makes
        /// Convert.FromBase64String throw FormatException before any folder is created.
        /// </summary>
        public static string SaveFile(string base64dData, string fileName, string rootPath = null)
        {
            if (base64dData.Contains(','))
            {
                base64dData = base64dData.Substring(base64dData.IndexOf(',') + 1);
            }
            return SaveFile(Convert.FromBase64String(base64dData), fileName, rootPath);
        }

        public static string SaveTempFile(string base64dData, string fileName, string rootPath = null)
        {
            if (base64dData.Contains(','))
            {
                base64dData = base64dData.Substring(base64dData.IndexOf(',') + 1);
            }
            return SaveTempFile(Convert.FromBase64String(base64dData), fileName, rootPath);
        }

        /// <summary>
        /// Unlike the other overload, this one does not map a relative root through the web server,
        /// so it resolves against the process current directory. With no root at all, filePath is
        /// used as given and must lie under the current directory. A missing file throws.
        /// </summary>
        public static byte[] ReadFile(string filePath, string rootPath = null)
        {
            if (rootPath == null)
            {
                rootPath = ConfigurationManager.AppSettings["FileUploadPath"];
            }
            string fullPath = Path.Combine(rootPath ?? string.Empty, filePath);
            EnsureInsideRoot(rootPath, fullPath);
            byte[] data = File.ReadAllBytes(fullPath);
            return data;
        }

        /// <summary>
        /// Returns null rather than throwing when the file is missing, and fileName is set whenever
        /// the containment check passes. It also makes the root the process current directory,
        /// which affects later relative paths anywhere in the process.
        /// </summary>
        public static byte[] ReadFile(string filePath, out string fileName, string rootPath = null)
        {
            if (rootPath == null)
            {
                rootPath = ConfigurationManager.AppSettings["FileUploadPath"];
            }
            if (!Path.IsPathRooted(rootPath))
            {
                rootPath = HttpContext.Current.Server.MapPath(rootPath);
            }
            Directory.SetCurrentDirectory(rootPath);
            filePath = Path.Combine(rootPath, filePath);
            EnsureInsideRoot(rootPath, filePath);
            fileName = Path.GetFileName(filePath);
            if (File.Exists(filePath))
            {
                byte[] data = File.ReadAllBytes(filePath);
                return data;
            }
            return null;
        }

        /// <summary>
        /// Compares fully resolved paths case-insensitively after forcing one trailing separator
        /// onto the base. For example, root C:\data gives base C:\data\, so C:\data\a.txt passes.
        /// C:\data2\a.txt throws, and so does C:\data\..\x.txt, which resolves to C:\x.txt. The
        /// root folder itself also fails, since it lacks the trailing separator.
        /// </summary>
        private static void EnsureInsideRoot(string rootPath, string path)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(rootPath) ? "." : rootPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The file path is outside the allowed folder.");
            }
        }
    }

    public static class QueryHelper
    {
        /// <summary>
        /// Only the two values are escaped, by doubling single quotes: it's becomes 'it''s'. Table
        /// and column are inserted as given, and a null value formats as the empty literal ''.
        /// </summary>
        public static string BuildUpdatePrimaryKeyQuery(string table, string keyColumn, string oldValue, string newValue)
        {
            return string.Format("UPDATE {0} SET {1} = '{2}' WHERE {1} = '{3}'", table, keyColumn, EscapeSqlLiteral(newValue), EscapeSqlLiteral(oldValue));
        }

        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds x =&gt; !x.DeletedDate.HasValue as an expression tree, so Where keeps an
        /// IQueryable filter the LINQ provider can translate. It needs a DeletedDate getter of type
        /// DateTime? on MarkDeleted; otherwise GetMethod returns null and Expression.Property
        /// throws.
        /// </summary>
        public static IQueryable<T> ExcludeDeleted<T>(this IQueryable<T> query) where T : MarkDeleted
        {
            var param = Expression.Parameter(typeof(T), "x");
            var obj = Expression.Lambda<Func<T, bool>>(
                Expression.Not(
                    Expression.Property(
                        Expression.Property(param, typeof(MarkDeleted).GetMethod("get_DeletedDate")), typeof(DateTime?).GetMethod("get_HasValue"))), param);
            return query.Where(obj);
        }
    }
}
