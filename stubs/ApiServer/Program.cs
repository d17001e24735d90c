// Stand-in for the Velvivex backend: hosts the ASP.NET Core minimal API that answers every
// IApiService call under /mws/api, on 127.0.0.1 (port from --urls, default 5080).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public static class ApiHost
    {
        /// <summary>Builds the server. Options: --urls (default http://127.0.0.1:5080), --seed (default seed.json beside the assembly).</summary>
        public static WebApplication Build(params string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5080");
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(o =>
            {
                o.SerializerOptions.PropertyNamingPolicy = null;
                o.SerializerOptions.PropertyNameCaseInsensitive = true;
            });
            var store = new Store(builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            var gate = new SemaphoreSlim(1);
            var root = app.MapGroup("");
            // One request at a time works on the store; ApiError becomes {"Message": ...} with its status.
            root.AddEndpointFilter(async (ctx, next) =>
            {
                await gate.WaitAsync();
                try
                {
                    store.Authenticate(ctx.HttpContext);
                    return await next(ctx);
                }
                catch (ApiError e) { return Results.Json(new { e.Message }, statusCode: e.Code); }
                finally { gate.Release(); }
            });
            var api = root.MapGroup("/mws/api");
            SessionEndpoints.Map(api, store);
            JobEndpoints.Map(api, store);
            ClaimEndpoints.Map(api, store);
            AttachmentEndpoints.Map(api, store);
            OidcEndpoints.Map(root.MapGroup("/oidc"), store);
            MapsEndpoints.Map(root.MapGroup("/maps"), store);
            return app;
        }

        /// <summary>Starts a built server and returns its bound base URL, e.g. http://127.0.0.1:41234 (the API root is that plus /mws/api).</summary>
        public static async Task<string> StartAsync(WebApplication app)
        {
            await app.StartAsync();
            return app.Urls.First().TrimEnd('/');
        }

        /// <summary>Starts a server on a free (port 0) or given loopback port, for tests.</summary>
        public static async Task<(WebApplication App, string Url)> StartAsync(int port = 0)
        {
            var app = Build("--urls", $"http://127.0.0.1:{port}");
            return (app, await StartAsync(app));
        }

        public static async Task Main(string[] args)
        {
            var app = Build(args);
            Console.WriteLine($"Velvivex API stand-in: {await StartAsync(app)}/mws/api");
            await app.WaitForShutdownAsync();
        }
    }
}
