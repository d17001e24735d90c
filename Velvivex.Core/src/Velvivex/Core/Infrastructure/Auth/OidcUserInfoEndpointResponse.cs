using Newtonsoft.Json;

namespace Velvivex.Core.Infrastructure.Auth;

/// <summary>
/// Response from the OpenID connect user info endpoint.
/// </summary>
public class OidcUserInfoEndpointResponse
{
    /// <summary>
    /// ID as a support for google.
    /// </summary>
    [JsonProperty("id")]
    public string? Id { get; set; }

    /// <summary>
    /// Email.
    /// </summary>
    [JsonProperty("email")]
    public string? Email { get; set; }

    /// <summary>
    /// Is verified email.
    /// </summary>
    [JsonProperty("verified_email")]
    public bool IsVerifiedEmail { get; set; }

    /// <summary>
    /// Profile picture URL.
    /// </summary>
    [JsonProperty("picture")]
    public string? ProfilePictureUrl { get; set; }
}
