using Newtonsoft.Json;

namespace Velvivex.Core.Infrastructure.Auth;

/// <summary>
/// OpenID connect discovery document.
/// </summary>
public class OidcDiscoveryDocument
{
    /// <summary>
    /// Issuer Identifier for the OpenID Provider
    /// </summary>
    [JsonProperty("issuer")]
    public string? Issuer { get; set; }

    /// <summary>
    /// URL of the OpenID Provider's OAuth 2.0 Authorization Endpoint.
    /// </summary>
    [JsonProperty("authorization_endpoint")]
    public string? AuthorizationEndpoint { get; set; }

    /// <summary>
    /// URL of the OpenID Provider's OAuth 2.0 Token Endpoint.
    /// </summary>
    [JsonProperty("token_endpoint")]
    public string? TokenEndpoint { get; set; }

    /// <summary>
    /// URL of the OpenID Provider's UserInfo Endpoint.
    /// </summary>
    [JsonProperty("userinfo_endpoint")]
    public string? UserInfoEndpoint { get; set; }
}
