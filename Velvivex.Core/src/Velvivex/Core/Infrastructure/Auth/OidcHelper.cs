using Flurl.Util;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;

namespace Velvivex.Core.Infrastructure.Auth;

/// <summary>
/// An helper to perform OIDC-compliant authentication/authorization.
/// </summary>
public class OidcHelper
{
    /// <summary>
    /// Initialize new instance.
    /// </summary>
    /// <param name="options">OpenID connect options.</param>
    /// <exception cref="InvalidOperationException">Configuration model should not be null.</exception>
    public OidcHelper(OidcOptions options)
    {
        // A null options object is rejected here so every later member can read Options without a
        // null check.
        Options = options ?? throw new InvalidOperationException();
    }

    /// <summary>
    /// OIDC options.
    /// </summary>
    public OidcOptions Options { get; set; }

    /// <summary>
    /// Get OpenID connect discovery document.
    /// </summary>
    /// <returns>Discovery document.</returns>
    public async Task<OidcDiscoveryDocument?> GetDiscoveryDocumentAsync()
    {
        // no endpoint defined
        if (Options.DiscoveryEndpoint == null)
        {
            return null;
        }

        // null document
        OidcDiscoveryDocument? discoveryDocument = null;

        // Any network or parse failure yields null, so callers cannot tell an unreachable provider
        // from a bad document.
        try
        {
            var response = await HttpClientSingleton.Instance.GetAsync(Options.DiscoveryEndpoint);
            if (response.IsSuccessStatusCode)
            {
                discoveryDocument = JsonConvert.DeserializeObject<OidcDiscoveryDocument?>(
                    await response.Content.ReadAsStringAsync()
                );
            }
        }
        catch { } // swallow

        return discoveryDocument;
    }

    /// <summary>
    /// Get authorization endpoint URL.
    /// </summary>
    /// <returns>Endpoint URL.</returns>
    /// <exception cref="InvalidOperationException">Unable to find authorization endpoint.</exception>
    public async Task<string> GetAuthorizationEndpointUrlAsync()
    {
        // init
        var state = Guid.NewGuid().ToString("N");
        var nonce = Guid.NewGuid().ToString("N");
        // 32 random bytes encode to 43 base64url characters, inside the 43 to 128 length that PKCE
        // requires for a verifier.
        var codeVerifier = Base64UrlEncoder.Encode(RandomNumberGenerator.GetBytes(32)).Replace("=", "");

        // get current state and expire old ones
        var stateObject = new OidcStateObject
        {
            State = state,
            Nonce = nonce,
            CodeVerifier = codeVerifier
        };

        // remove old states
        foreach (var key in SecureStorage.Default.ToKeyValuePairs()
            .Where(x => x.Item1.StartsWith("OidcHelper.State")).Select(x => x.Item1).ToList())
        {
            // Only one sign-in can be pending: starting a new one drops every earlier state, so a
            // callback for an older link finds no state and gets null.
            SecureStorage.Default.Remove(key);
        }

        // save new state object
        await SaveStateObjectAsync(stateObject);

        // get authorization endpoint from discovery document or from options (prefer discovery document)
        var discoveryDocument = await GetDiscoveryDocumentAsync();
        // The discovery document wins over the configured endpoint here, while the token endpoint
        // prefers options; keep the two orders in mind when changing either.
        var authorizationEndpoint = (discoveryDocument?.AuthorizationEndpoint 
            ?? Options?.AuthorizationEndpoint) ?? throw new InvalidOperationException();

        // init request url
        var endpoint = authorizationEndpoint;
        // EscapeDataString throws on null, so RedirectUrl and Scope must be set before building
        // the link.
        var redirectUri = Uri.EscapeDataString(Options.RedirectUrl);
        var scope = Uri.EscapeDataString(Options.Scope);

        // append URL
        var url = new List<string>
        {
            $"{endpoint}",
            $"?client_id={Options?.ClientId}",
            $"&redirect_uri={redirectUri}",
            $"&scope={scope}",
            $"&response_type={Options?.ResponseType}",
            $"&state={state}",
            $"&nonce={nonce}"
        };

        // add PKCE if needed
        if (Options.UsePkce)
        {
            // The challenge is derived from the verifier just stored, so the token request can
            // later prove possession by sending the same verifier.
            var codeChallenge = BuildCodeChallenge(codeVerifier);
            url.Add($"&code_challenge={codeChallenge}");
            url.Add("&code_challenge_method=S256");
        }

        // login hint
        if (!string.IsNullOrWhiteSpace(Options?.LoginHint))
        {
            url.Add($"&login_hint={Uri.EscapeDataString(Options.LoginHint)}");
        }

        // build URL
        return string.Join("", url);
    }

    /// <summary>
    /// Build code challenge from code verifier.
    /// </summary>
    /// <param name="codeVerifier">Code verifier.</param>
    /// <returns>Code challenge.</returns>
    public static string BuildCodeChallenge(string codeVerifier)
    {
        return Base64UrlEncoder.Encode(
            SHA256.HashData(Encoding.ASCII.GetBytes(codeVerifier))).Replace("=", "");
    }

    /// <summary>
    /// Get token.
    /// </summary>
    /// <param name="code">Authorization code.</param>
    /// <param name="state">Current state.</param>
    /// <returns>Token endpoint response.</returns>
    /// <exception cref="InvalidOperationException">State mismatch or no available endpoint.</exception>
    public async Task<OidcTokenEndpointResponse?> GetTokenAsync(string code, string state)
    {
        // null result
        OidcTokenEndpointResponse? tokenEndpointResponse = null;

        // get state object
        var stateObject = await GetStateObjectAsync(state);
        // An unknown state returns null rather than throwing, so a stale or replayed callback ends
        // quietly.
        if (stateObject == null)
        {
            return tokenEndpointResponse;
        }

        // get request parameters
        if (state != stateObject.State)
        {
            throw new InvalidOperationException();
        }

        // get token endpoint from options or dynamically from discovery document (prefer options)
        var discoveryDocument = await GetDiscoveryDocumentAsync();
        // Options first, then discovery; if both are absent the flow cannot continue and throws.
        var tokenEndpointNull = Options.TokenEndpoint ?? discoveryDocument?.TokenEndpoint;
        if (tokenEndpointNull == null)
        {
            throw new InvalidOperationException();
        }

        var tokenEndpoint = tokenEndpointNull;

        // get token
        try
        {
            // init request
            var tokenEndpointPostData = new Dictionary<string, string>
            {
                { "client_id", Options.ClientId },
                { "redirect_uri", Options.RedirectUrl },
                { "grant_type", "authorization_code" },
                { "code", code },
                { "scope", Options.Scope}
            };

            // append pkce
            if (Options.UsePkce)
            {
                tokenEndpointPostData.Add("code_verifier", stateObject.CodeVerifier);
            }

            // perform request
            using var formUrlEncodedContent = new FormUrlEncodedContent(tokenEndpointPostData);
            var response = await HttpClientSingleton.Instance.PostAsync(
                tokenEndpoint, formUrlEncodedContent);

            // parse to stock model if success
            var tokenEndpointResponseString = await response.Content.ReadAsStringAsync();
            // The body is parsed even on a non-success status, so an error reply may deserialize
            // into a response with empty tokens.
            tokenEndpointResponse = JsonConvert.DeserializeObject<OidcTokenEndpointResponse?>(
                    tokenEndpointResponseString);
        }
        catch { } // swallow

        return tokenEndpointResponse;
    }

    /// <summary>
    /// Get user info endpoint URL.
    /// </summary>
    /// <param name="accessToken">Access token.</param>
    /// <returns>User info endpoint URL.</returns>
    public string GetUserInfoEndpointUrl(string accessToken)
    {
        var url = $"{Options.UserInfoEndpoint}" +
            $"?access_token={accessToken}";
        return url;
    }

    /// <summary>
    /// Get user info.
    /// </summary>
    /// <param name="accessToken">Access token.</param>
    /// <returns>User info endpoint response.</returns>
    public async Task<OidcUserInfoEndpointResponse?> GetUserInfoAsync(string accessToken)
    {
        // null result
        OidcUserInfoEndpointResponse? userInfoEndpointResponse = null;

        try
        {
            // get
            var userInfoEndpoint = GetUserInfoEndpointUrl(accessToken);
            // GetStringAsync throws on a non-success status; that lands in the catch and becomes a
            // null result.
            var response = await HttpClientSingleton.Instance.GetStringAsync(userInfoEndpoint);

            // parse to stock model if success
            userInfoEndpointResponse = JsonConvert.DeserializeObject<OidcUserInfoEndpointResponse?>(response);
        }
        catch { } // swallow

        // return
        return userInfoEndpointResponse;
    }

    /// <summary>
    /// Save authentication state to secure storage.
    /// </summary>
    /// <param name="stateObject">Current state.</param>
    /// <returns>Task.</returns>
    private static async Task SaveStateObjectAsync(OidcStateObject stateObject)
    {
        var state = stateObject?.State;
        var serializedState = JsonConvert.SerializeObject(stateObject, Formatting.None);
        // The key prefix must match the one removed in GetAuthorizationEndpointUrlAsync, or old
        // states are never cleared.
        var key = $"OidcHelper.State.{state}";

        await SecureStorage.Default.SetAsync(key, serializedState);
    }

    /// <summary>
    /// Read authentication state from secure storage.
    /// </summary>
    /// <param name="state">State.</param>
    /// <returns>Authentication state object.</returns>
    private static async Task<OidcStateObject?> GetStateObjectAsync(string state)
    {
        var key = $"OidcHelper.State.{state}";
        var serializedState = await SecureStorage.Default.GetAsync(key);

        if (serializedState == null)
        {
            return null;
        }

        // The key already embeds the state, so a hit here always holds a matching State unless
        // storage was altered.
        return JsonConvert.DeserializeObject<OidcStateObject>(serializedState);
    }
}
