/*
 * Starts one server per test run through scripts/server.sh and gives the tests helpers to reach
 * it: OAuth token requests, authenticated JSON calls, direct SQLite access and generated .xlsx
 * uploads. The constructor starts the server and waits until /token answers. AdminToken then signs
 * in lazily and caches its token for Call, Post and Get. ServerCollection binds the fixture to the
 * "server" collection, so every test class marked with it shares this instance and Dispose stops
 * the server once the whole run ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSDLGIA.Tests
{
    /// <summary>Starts the server from a fresh database through the README's start command, once for all tests.</summary>
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// Administrator credentials and OAuth client id, used by the fixture's own sign-in and by
        /// the sign-in tests.
        /// </summary>
        public const string AdminUser = "Administrator", AdminPassword = "Admin@123", ClientId = "csdlgia";
        /// <summary>
        /// Repository root, taken from where this source file was compiled.
        /// </summary>
        public static readonly string Root = FindRoot();
        public readonly string BaseUrl;
        /// <summary>
        /// One client for every request, with a three-minute timeout for slow imports and template
        /// builds.
        /// </summary>
        public readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };
        private string _token;

        /// <summary>
        /// The port is 18000 plus a multiple of 5 below 5000, so it lies between 18000 and 22995.
        /// </summary>
        public ServerFixture()
        {
            var port = 18000 + new Random().Next(1000) * 5;
            // The start script's last output line is taken as the base URL, without a trailing
            // slash.
            BaseUrl = Script("start", port.ToString()).Trim().Split('\n').Last().Trim().TrimEnd('/');
            // Polls /token about once a second, up to 120 times. Any answer whose body parses as
            // JSON ends the wait, even an error. A refused connection or a body that is not JSON
            // throws and waits again, and after the last try the constructor returns without
            // failing.
            for (var tries = 0; tries < 120; tries++)
            {
                try
                {
                    Token(("grant_type", "none"));
                    return;
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Runs scripts/server.sh with the arguments through bash and answers its standard output.
        /// Exit code 0 is asserted, with both outputs in the failure message.
        /// </summary>
        public static string Script(params string[] args)
        {
            var psi = new ProcessStartInfo("bash", Path.Combine(Root, "scripts", "server.sh") + " " + string.Join(" ", args))
            { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            using (var p = Process.Start(psi))
            {
                var output = p.StandardOutput.ReadToEnd();
                var error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "server.sh failed: " + output + error);
                return output;
            }
        }

        /// <summary>
        /// CallerFilePath fills in this file's compile-time path, which is tests/ServerFixture.cs;
        /// two GetDirectoryName steps climb to the folder above tests.
        /// </summary>
        private static string FindRoot([CallerFilePath] string source = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(source));
        }

        /// <summary>Posts the OAuth form to /token and answers the status and JSON body.</summary>
        public (int Status, JObject Body) Token(params (string, string)[] form)
        {
            // Form fields are url-encoded in the order given.
            var content = new FormUrlEncodedContent(Array.ConvertAll(form, f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
            var response = Http.PostAsync(BaseUrl + "/token", content).Result;
            // The body is parsed as JSON whatever the status, so a body that is not JSON throws
            // here.
            return ((int)response.StatusCode, JObject.Parse(response.Content.ReadAsStringAsync().Result));
        }

        /// <summary>
        /// Signs in with the password grant on first use and reuses that access token afterwards; a
        /// sign-in that does not answer 200 fails the test with the body.
        /// </summary>
        public string AdminToken
        {
            get
            {
                if (_token == null)
                {
                    var (status, body) = Token(("grant_type", "password"), ("username", AdminUser), ("password", AdminPassword), ("client_id", ClientId));
                    Assert.True(status == 200, body.ToString());
                    _token = (string)body["access_token"];
                }
                return _token;
            }
        }

        /// <summary>Calls api/{path} with the administrator's token, the given one or none, and answers the status and body.</summary>
        public (int Status, string Body) Call(HttpMethod method, string path, object json = null, bool signedIn = true, string token = null)
        {
            var request = new HttpRequestMessage(method, BaseUrl + "/api/" + path);
            // signedIn false sends no Authorization header at all. A given token overrides the
            // administrator's.
            if (signedIn) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token ?? AdminToken);
            // A null json sends no body; any other object goes as Newtonsoft-serialized JSON.
            if (json != null) request.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(json), Encoding.UTF8, "application/json");
            var response = Http.SendAsync(request).Result;
            return ((int)response.StatusCode, response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Post and Get fail the test on any status but 200 and answer the body parsed as JSON.
        /// </summary>
        public JToken Post(string path, object json)
        {
            var (status, body) = Call(HttpMethod.Post, path, json);
            Assert.True(status == 200, path + " answered " + status + ": " + body);
            return JToken.Parse(body);
        }

        public JToken Get(string path)
        {
            var (status, body) = Call(HttpMethod.Get, path);
            Assert.True(status == 200, path + " answered " + status + ": " + body);
            return JToken.Parse(body);
        }

        /// <summary>Creates a unit under unit 1 and answers its id.</summary>
        public string NewUnit(string code)
        {
            // The create action's answer is not used; the id is looked up afterwards.
            Post("DMDonVi/CreateDonVi", new { MaDonVi = code, TenDonVi = "Phong " + code, DonViCha = 1, MaDonViCha = "01", Cap = 2, MaDiaBan = "27" });
            // Single fails the test unless the filter matches exactly one unit, so the code must
            // be unique.
            return (string)Get("DMDonVi/GetSelect2DonVi?filter=" + code)["items"].Single()["id"];
        }

        /// <summary>Runs SQL on the started server's database, with values bound as the named parameters :a, :b, ...</summary>
        public static void Sql(string sql, params string[] values)
        {
            // The database lies under the WEBROOT environment variable when that is set, else
            // under out/web in the repository.
            var db = Path.Combine(Environment.GetEnvironmentVariable("WEBROOT") ?? Path.Combine(Root, "out", "web"), "App_Data", "csdlgia.db");
            var psi = new ProcessStartInfo("sqlite3", "\"" + db + "\"") { RedirectStandardInput = true, RedirectStandardError = true, UseShellExecute = false };
            using (var p = Process.Start(psi))
            {
                // Values are bound in order as :a, :b, :c and so on; with two values the SQL uses
                // :a and :b.
                for (var i = 0; i < values.Length; i++) p.StandardInput.WriteLine($".parameter set :{(char)('a' + i)} '{values[i]}'");
                p.StandardInput.WriteLine(sql);
                // Closing standard input ends the sqlite3 session, so the error output can then be
                // read to its end.
                p.StandardInput.Close();
                var error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                // Fails on a nonzero exit code or on any error output.
                Assert.True(p.ExitCode == 0 && error == "", error);
            }
        }

        /// <summary>A one-sheet .xlsx of inline strings (cells such as ("B4", "text")), as the base64 an upload carries.</summary>
        public static string Xlsx(string sheet, params (string Cell, string Text)[] cells)
        {
            // Writes the smallest package the format needs: content types, the root relationship,
            // a workbook with one sheet, its relationship to xl/s.xml, and the sheet itself.
            const string R = "http://schemas.openxmlformats.org/", Rel = R + "package/2006/relationships", Doc = R + "officeDocument/2006/relationships/";
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
            {
                Action<string, string> part = (path, xml) => { using (var w = new StreamWriter(zip.CreateEntry(path).Open())) w.Write(xml); };
                part("[Content_Types].xml", $"<Types xmlns=\"{R}package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/s.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                part("_rels/.rels", $"<Relationships xmlns=\"{Rel}\"><Relationship Id=\"r\" Type=\"{Doc}officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                part("xl/workbook.xml", $"<workbook xmlns=\"{R}spreadsheetml/2006/main\" xmlns:r=\"{Doc.TrimEnd('/')}\"><sheets><sheet name=\"{sheet}\" sheetId=\"1\" r:id=\"r\"/></sheets></workbook>");
                part("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"{Rel}\"><Relationship Id=\"r\" Type=\"{Doc}worksheet\" Target=\"s.xml\"/></Relationships>");
                // Cells are grouped into rows by the digits of their reference and the rows are
                // sorted by number; cells keep their given order within a row. ("C4","x"),
                // ("A2","y"), ("B4","z") gives row 2 with A2, then row 4 with C4 and B4. Text is
                // XML-escaped.
                part("xl/s.xml", $"<worksheet xmlns=\"{R}spreadsheetml/2006/main\"><sheetData>" + string.Concat(cells
                    .GroupBy(c => int.Parse(new string(c.Cell.Where(char.IsDigit).ToArray()))).OrderBy(g => g.Key)
                    .Select(g => $"<row r=\"{g.Key}\">" + string.Concat(g.Select(c => $"<c r=\"{c.Cell}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(c.Text)}</t></is></c>")) + "</row>"))
                    + "</sheetData></worksheet>");
            }
            // Read after the archive is disposed, because disposing writes the zip's central
            // directory.
            return Convert.ToBase64String(ms.ToArray());
        }

        public void Dispose()
        {
            Script("stop");
        }
    }

    /// <summary>
    /// xUnit builds one ServerFixture for all classes in the "server" collection and does not run
    /// them in parallel with one another.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
