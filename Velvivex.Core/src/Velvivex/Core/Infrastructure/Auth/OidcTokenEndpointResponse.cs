using Newtonsoft.Json;

namespace Velvivex.Core.Infrastructure.Auth;

/// <summary>
/// Response from the OpenID connect token endpoint.
/// </summary>
public class OidcTokenEndpointResponse
{
    /// <summary>
    /// Access token.
    /// </summary>
    [JsonProperty("access_token")]
    public string? AccessToken { get; set; }

    /// <summary>
    /// ID token.
    /// </summary>
    [JsonProperty("id_token")]
    public string? IdToken { get; set; }

    /// <summary>
    /// Refresh token.
    /// </summary>
    [JsonProperty("refresh_token")]
    public string? RefreshToken { get; set; }

    /// <summary>
    /// Token type.
    /// </summary>
    [JsonProperty("token_type")]
    public string? TokenType { get; set; }

    /// <summary>
    /// Lifetime of the access token in seconds.
    /// </summary>
    [JsonProperty("expires_in")]
    public int ExpiresIn { get; set; }
}
