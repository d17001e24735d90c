namespace Velvivex.Core.Infrastructure;

/// <summary>
/// One shared HttpClient for the whole app.
/// </summary>
public static class HttpClientSingleton
{
    /// <summary>
    /// Shared instance.
    /// </summary>
    public static HttpClient Instance { get; } = new HttpClient();
}
