namespace Velvivex.Core.Infrastructure.Auth;

/// <summary>
/// OpenID connect authentication state object.
/// </summary>
public class OidcStateObject
{
    /// <summary>
    /// State.
    /// </summary>
    public required string State { get; set; }

    /// <summary>
    /// Nonce.
    /// </summary>
    public required string Nonce { get; set; }

    /// <summary>
    /// Code verifier.
    /// </summary>
    public required string CodeVerifier { get; set; }
}
