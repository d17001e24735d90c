using System.ComponentModel;

namespace Velvivex.Core.Enums;

/// <summary>
/// SSO result provided by SSO token provider.
/// </summary>
public enum SsoResult
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'SsoResult.Success'

    /// <summary>
    /// Email match.
    /// </summary>
    [Description("Your identity is verified as match.")]
    EmailMatch = 1,

    /// <summary>
    /// Email mismatch.
    /// </summary>
    [Description("Sorry, your identity verification does not match.")]
    EmailMismatch = 0,

    /// <summary>
    /// General error.
    /// </summary>
    [Description("Sorry, we're having trouble verifying and sigining you in.")]
    AuthFlowError = -1,

    /// <summary>
    /// User cancels the request.
    /// </summary>
    [Description("The login is canceled.")]
    AuthFlowCanceled = -2,

    /// <summary>
    /// Access token retrievale failed.
    /// </summary>
    [Description("Sorry, we're having trouble verifying and sigining you in.")]
    AccessTokenRetrievalFailed = -3,

    /// <summary>
    /// Access token not obtained.
    /// </summary>
    [Description("Sorry, we're having trouble verifying and sigining you in.")]
    AccessTokenNotObtained = -4,

    /// <summary>
    /// User info retrievale failed.
    /// </summary>
    [Description("Sorry, we're having trouble verifying and sigining you in.")]
    UserInfoRetrievalFailed = -5

#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'SsoResult.Success'
}
