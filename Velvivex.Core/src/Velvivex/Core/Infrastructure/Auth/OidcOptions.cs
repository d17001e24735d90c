namespace Velvivex.Core.Infrastructure.Auth;

/// <summary>
/// OpenID connect configuration option.
/// </summary>
public class OidcOptions
{
    /// <summary>
    /// OAuth client ID.
    /// </summary>
    public string? ClientId { get; set; }

    /// <summary>
    /// Enable auto-discovery of provided discovery endpoint.
    /// </summary>
    public string? DiscoveryEndpoint { get; set; }

    /// <summary>
    /// User info endpoint.
    /// </summary>
    public string? UserInfoEndpoint { get; set; }

    /// <summary>
    /// Redirect URL.
    /// </summary>
    public string? RedirectUrl { get; set; }

    /// <summary>
    /// Scope.
    /// </summary>
    public string Scope { get; set; } = "openid";

    /// <summary>
    /// Login hint.
    /// </summary>
    public string? LoginHint { get; set; }

    /// <summary>
    /// Displayed text on the login button.
    /// </summary>
    public string? LoginButtonDisplayText { get; set; }

    /// <summary>
    /// Response type.
    /// </summary>
    public string? ResponseType { get; set; }


    /// <summary>
    /// Re-direct deep-link URL.
    /// </summary>
    public string? RedirectDeepLinkUrl { get; set; }

    /// <summary>
    /// Authorization endpoint URL.
    /// </summary>
    public string? AuthorizationEndpoint { get; set; }

    /// <summary>
    /// Token endpoint URL.
    /// </summary>
    public string? TokenEndpoint { get; set; }

    /// <summary>
    /// End session endpoint URL.
    /// </summary>
    public string? EndSessionEndpoint { get; set; }

    /// <summary>
    /// Use PKCE.
    /// </summary>
    public bool UsePkce { get; set; }

    /// <summary>
    /// Create new instance of configuration model.
    /// </summary>
    /// <param name="loginHint">Login hint.</param>
    /// <returns>Configuration model.</returns>
    public static OidcOptions Create(string? loginHint = null)
    {
        // VELVIVEX_OIDC_ROOT, when set, points the sign-in at a provider on this machine.
        var root = Environment.GetEnvironmentVariable("VELVIVEX_OIDC_ROOT");
        // Scope adds the email scope so the user info call can return the address and its verified
        // flag; UsePkce is on because a mobile app cannot keep a client secret.
        return new OidcOptions
        {
            DiscoveryEndpoint = (root ?? "https://accounts.google.com") + "/.well-known/openid-configuration",
            UserInfoEndpoint = (root ?? "https://www.googleapis.com") + "/oauth2/v1/userinfo",
            ClientId = "YOUR_CLIENT_ID.apps.googleusercontent.com",
            RedirectUrl = "com.ixterio.simplicity.velvivex.live:/auth/callback",
            Scope = "openid https://www.googleapis.com/auth/userinfo.email",
            ResponseType = "code",
            UsePkce = true,
            LoginHint = loginHint
        };
    }
}
