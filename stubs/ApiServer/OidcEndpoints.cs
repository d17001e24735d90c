// Stand-in for the sign-in provider the app's OidcHelper talks to (an OpenID Connect provider): discovery
// document, authorization (the user named by login_hint signs in at once), code-for-token exchange with PKCE,
// and user info giving the seeded user's e-mail. Under /oidc, the root VELVIVEX_OIDC_ROOT points the app at.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using static ApiServer.Store;

namespace ApiServer
{
    public static class OidcEndpoints
    {
        public static void Map(RouteGroupBuilder oidc, Store s)
        {
            var codes = new ConcurrentDictionary<string, (string UserId, string RedirectUri, string Challenge)>();
            var tokens = new ConcurrentDictionary<string, string>();

            oidc.MapGet("/.well-known/openid-configuration", (HttpRequest r) =>
            {
                var root = $"{r.Scheme}://{r.Host}{r.PathBase}/oidc";
                return new JsonObject
                {
                    ["issuer"] = root,
                    ["authorization_endpoint"] = root + "/oauth2/auth",
                    ["token_endpoint"] = root + "/oauth2/token",
                    ["userinfo_endpoint"] = root + "/oauth2/v1/userinfo",
                };
            });

            // The browser's sign-in page: the user named by login_hint (login name or e-mail) signs in and is
            // sent back to redirect_uri with a one-time code and the app's state.
            oidc.MapGet("/oauth2/auth", (HttpRequest r) =>
            {
                var hint = Q(r, "login_hint");
                var u = s.Users.FirstOrDefault(x => hint != null && (S(x, "LoginName") == hint || string.Equals(S(x, "Email"), hint, StringComparison.OrdinalIgnoreCase)));
                if (u == null || Q(r, "response_type") != "code" || Q(r, "redirect_uri") == null)
                    return Results.BadRequest(new { error = "invalid_request" });
                var code = s.NewId();
                codes[code] = (S(u, "ObjectID"), Q(r, "redirect_uri"), Q(r, "code_challenge"));
                return Results.Redirect($"{Q(r, "redirect_uri")}?code={code}&state={Uri.EscapeDataString(Q(r, "state") ?? "")}");
            });

            oidc.MapPost("/oauth2/token", async (HttpRequest r) =>
            {
                var f = await r.ReadFormAsync();
                if (f["grant_type"] != "authorization_code" || !codes.TryRemove(f["code"].ToString(), out var c) || c.RedirectUri != f["redirect_uri"]
                    || (c.Challenge != null && c.Challenge != Challenge(f["code_verifier"])))
                    return Results.BadRequest(new { error = "invalid_grant" });
                var token = s.NewId();
                tokens[token] = c.UserId;
                return Results.Json(new JsonObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = 3600 });
            });

            oidc.MapGet("/oauth2/v1/userinfo", (HttpRequest r) =>
            {
                if (!tokens.TryGetValue(Q(r, "access_token") ?? "", out var id))
                    return Results.Unauthorized();
                var u = s.User(id);
                return Results.Json(new JsonObject { ["id"] = id, ["email"] = S(u, "Email"), ["verified_email"] = true });
            });
        }

        static string Challenge(string verifier) =>
            Convert.ToBase64String(SHA256.HashData(Encoding.ASCII.GetBytes(verifier ?? ""))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
