using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
        public const string AdminUser = "Administrator", AdminPassword = "Admin@123", ClientId = "csdlgia";
        public static readonly string Root = FindRoot();
        public readonly string BaseUrl;
        public readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromMinutes(3) };
        private string _token;

        public ServerFixture()
        {
            var port = 18000 + new Random().Next(1000) * 3;
            BaseUrl = Script("start", port.ToString()).Trim().Split('\n').Last().Trim().TrimEnd('/');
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

        private static string FindRoot([CallerFilePath] string source = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(source));
        }

        /// <summary>Posts the OAuth form to /token and answers the status and JSON body.</summary>
        public (int Status, JObject Body) Token(params (string, string)[] form)
        {
            var content = new FormUrlEncodedContent(Array.ConvertAll(form, f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
            var response = Http.PostAsync(BaseUrl + "/token", content).Result;
            return ((int)response.StatusCode, JObject.Parse(response.Content.ReadAsStringAsync().Result));
        }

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

        /// <summary>Calls api/{path} with the administrator's token (or none) and answers the status and body.</summary>
        public (int Status, string Body) Call(HttpMethod method, string path, object json = null, bool signedIn = true)
        {
            var request = new HttpRequestMessage(method, BaseUrl + "/api/" + path);
            if (signedIn) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", AdminToken);
            if (json != null) request.Content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(json), Encoding.UTF8, "application/json");
            var response = Http.SendAsync(request).Result;
            return ((int)response.StatusCode, response.Content.ReadAsStringAsync().Result);
        }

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

        public void Dispose()
        {
            Script("stop");
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
