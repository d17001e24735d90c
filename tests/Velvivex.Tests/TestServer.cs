using System;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;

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

        [ModuleInitializer]
        internal static void Start()
        {
            (App, Url) = ApiServer.ApiHost.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("VELVIVEX_API_ROOT", ApiRoot);
            Environment.SetEnvironmentVariable("VELVIVEX_OIDC_ROOT", Url + "/oidc");
            AppDomain.CurrentDomain.ProcessExit += (_, _) => App.StopAsync().GetAwaiter().GetResult();
        }
    }
}
