using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using ApiServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Velvivex.Tests
{
    /// <summary>
    /// The API server stand-in, started once for the whole test run on a free loopback port when the
    /// test assembly first runs code (before any test can touch ApiUrls, which reads
    /// VELVIVEX_API_ROOT once), and stopped when the process exits. Every test, and any later
    /// device test, shares it through <see cref="ApiRoot"/>; its store starts from seed.json and
    /// keeps what earlier tests changed, so a test reads back only what it wrote itself.
    /// </summary>
    public static class TestServer
    {
        public static WebApplication App { get; private set; }
        public static string Url { get; private set; }
        public static string ApiRoot => Url + "/mws/api";

        // The server's store, which tests read and seed.
        public static Store Server => App.Services.GetRequiredService<Store>();

        // A client of the server signed in as the user, as the app signs in.
        public static async Task<HttpClient> Api(string user, string password)
        {
            var http = new HttpClient { BaseAddress = new Uri(ApiRoot + "/") };
            var info = JsonNode.Parse(await (await http.PostAsJsonAsync("session/logon", new { UserName = user, Password = password })).Content.ReadAsStringAsync());
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + info["UserData"]["SessionKey"])));
            return http;
        }

        [ModuleInitializer]
        internal static void Start()
        {
            (App, Url) = ApiServer.ApiHost.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("VELVIVEX_API_ROOT", ApiRoot);
            Environment.SetEnvironmentVariable("VELVIVEX_OIDC_ROOT", Url + "/oidc");
            Environment.SetEnvironmentVariable("VELVIVEX_MAPS_ROOT", Url);
            AppDomain.CurrentDomain.ProcessExit += (_, _) => App.StopAsync().GetAwaiter().GetResult();
        }
    }
}
