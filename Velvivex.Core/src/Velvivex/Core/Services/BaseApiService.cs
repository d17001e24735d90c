/*
 * Gives subclasses Flurl-based helpers for GET, POST, PATCH, PUT and DELETE that send JSON and
 * share one error path. Each helper can read the stored user record from Settings under
 * "KUserData" and add Basic authentication. It can also add query parameters, then sends the
 * request and returns the parsed reply. Failures go to a caller-supplied handler or, if none is
 * given, to HandleErrors, which shows a message box resolved from the MvvmCross IoC container or
 * throws SessionExpiredException for 401 and 403. A helper returns default(T) when a failure is
 * handled without a throw, or when authentication is required but no session is stored.
 */
using Flurl;
using Flurl.Http;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using MvvmCross;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace Velvivex.Core.Services
{
    /// <summary>
    /// Holds no fields; every helper reads what it needs from Settings and the IoC container at
    /// call time, so subclasses can call the helpers in any order.
    /// </summary>
    public class BaseApiService
    {
        /// <summary>
        /// Turns a caught exception into feedback for the user. A timeout is checked first because
        /// FlurlHttpTimeoutException derives from FlurlHttpException; other Flurl HTTP errors are
        /// mapped by status code. Exceptions of any other type match neither check and return with
        /// nothing shown.
        /// </summary>
        protected static void HandleErrors(Exception ex)
        {
            if (ex is FlurlHttpTimeoutException)
            {
                // A timeout shows a message and returns normally, so the calling helper goes on to
                // return default(T).
                Mvx.IoCProvider.Resolve<IMessageboxService>().Show("Error", "Request timed out");
            }
            else if (ex is FlurlHttpException)
            {
                try
                {
                    FlurlHttpException flurlEx = (FlurlHttpException)ex;
                    // Reads the numeric status from the response. If this or any later step throws
                    // anything but SessionExpiredException, the general catch below shows "Request
                    // failed".
                    var statusCode = (HttpStatusCode)flurlEx.Call.Response.StatusCode;

                    switch (statusCode)
                    {
                        // 401 and 403 are handled the same way: no message is shown, and the
                        // caller gets an exception it must handle.
                        case HttpStatusCode.Unauthorized:
                        case HttpStatusCode.Forbidden:
                            throw new SessionExpiredException();
                        case HttpStatusCode.BadRequest:
                            // Runs the async read of the error body on the thread pool while
                            // .Result blocks until it finishes. A body like {"Message":"Name
                            // taken"} shows "Name taken"; a body without that key shows "Bad
                            // request".
                            Dictionary<string, object> errorJson = Task.Run(flurlEx.GetResponseJsonAsync<Dictionary<string, object>>).Result;
                            if (errorJson != null && errorJson.ContainsKey("Message"))
                            {
                                // A null Message value shows an empty text instead of throwing.
                                Mvx.IoCProvider.Resolve<IMessageboxService>().Show("Error", errorJson["Message"]?.ToString() ?? "");
                            }
                            else
                            {
                                Mvx.IoCProvider.Resolve<IMessageboxService>().Show("Error", "Bad request");
                            }
                            break;
                        case HttpStatusCode.InternalServerError:
                            Mvx.IoCProvider.Resolve<IMessageboxService>().Show("Error", "Internal server error");
                            break;
                        default:
                            // Any status not listed above, such as 404, gets the generic message.
                            Mvx.IoCProvider.Resolve<IMessageboxService>().Show("Error", "Request failed");
                            break;
                    }
                }
                catch (SessionExpiredException)
                {
                    // Lets the session exception from the switch escape. Without this clause, the
                    // catch-all below would catch it and show "Request failed" instead.
                    throw new SessionExpiredException();
                }
                catch (Exception)
                {
                    // Covers failures while handling the error itself, such as reading the status
                    // or parsing the error body.
                    Mvx.IoCProvider.Resolve<IMessageboxService>().Show("Error", "Request failed");
                }
            }
        }

        /// <summary>
        /// Sends a GET and parses the JSON reply into T. With needAuthentication set and no stored
        /// session, it returns default(T) without sending anything. Errors go to
        /// exceptionHandlerAction, or to HandleErrors when it is null, and the method then returns
        /// default(T), e.g. null for a class or 0 for int. A SessionExpiredException thrown by
        /// HandleErrors is not caught here and reaches the caller.
        /// </summary>
        protected async Task<T> Get<T>(string url, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
        {
            if (needAuthentication)
            {
                // The stored user record is deserialized on every call, so a change saved in
                // Settings takes effect on the next request.
                var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get("KUserData", ""));
                // Only SessionToken is checked here; the header below is built from UserData's
                // LoginName and SessionKey.
                if (userInfo is null || string.IsNullOrEmpty(userInfo.SessionToken))
                {
                    return default;
                }
                else
                {
                    try
                    {
                        // Adds a Basic Authorization header built from the login name and session
                        // key.
                        IFlurlRequest flurlrequest = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);

                        if (queryPramas != null)
                        {
                            // Changes flurlrequest in place, so the returned request does not need
                            // to be kept.
                            flurlrequest.SetQueryParams(queryPramas);
                        }
                        return await flurlrequest.GetJsonAsync<T>();
                    }
                    catch (Exception ex)
                    {
                        // The caller's handler replaces HandleErrors entirely; if it does not
                        // throw, control falls through to return default(T).
                        if (exceptionHandlerAction is null)
                        {
                            HandleErrors(ex);
                        }
                        else
                        {
                            exceptionHandlerAction.Invoke(ex);
                        }
                    }
                }
            }
            else
            {
                try
                {
                    // Without authentication the string URL is used directly, so no Authorization
                    // header is added.
                    if (queryPramas != null)
                    {
                        return await url.SetQueryParams(queryPramas).GetJsonAsync<T>();
                    }
                    return await url.GetJsonAsync<T>();
                }
                catch (Exception ex)
                {
                    if (exceptionHandlerAction is null)
                    {
                        HandleErrors(ex);
                    }
                    else
                    {
                        exceptionHandlerAction.Invoke(ex);
                    }

                }
            }

            return default;
        }

        /// <summary>
        /// Same flow as Get, but serializes body as JSON and sends it with POST.
        /// </summary>
        protected async Task<T> Post<T>(string url, object body, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
        {
            if (needAuthentication)
            {
                var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get("KUserData", ""));
                if (userInfo is null || string.IsNullOrEmpty(userInfo.SessionToken))
                {
                    return default;
                }
                else
                {
                    try
                    {
                        IFlurlRequest flurlrequest = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);

                        if (queryPramas != null)
                        {
                            flurlrequest.SetQueryParams(queryPramas);
                        }

                        // Reads the reply as text first so that a string T can be returned as is;
                        // a plain-text reply would not parse as JSON.
                        var responseString = await flurlrequest.PostJsonAsync(body).ReceiveString();
                        if(typeof(T) == typeof(string))
                        {
                            // The cast through object is needed because generic code cannot
                            // convert a string directly to T.
                            return (T) (object) responseString;
                        }
                        return JsonConvert.DeserializeObject<T>(responseString);
                    }
                    catch (Exception ex)
                    {
                        // Same handler choice as in Get: the caller's action if given, otherwise
                        // HandleErrors.
                        if (exceptionHandlerAction is null)
                        {
                            HandleErrors(ex);
                        }
                        else
                        {
                            exceptionHandlerAction.Invoke(ex);
                        }

                    }
                }
            }
            else
            {
                try
                {
                    if (queryPramas != null)
                    {
                        // With query parameters the reply is parsed as JSON for every T, string
                        // included, unlike the text-first path below.
                        return await url.SetQueryParams(queryPramas).PostJsonAsync(body).ReceiveJson<T>();
                    }

                    var responseString = await url.PostJsonAsync(body).ReceiveString();
                    if (typeof(T) == typeof(string))
                    {
                        return (T)(object)responseString;
                    }
                    return JsonConvert.DeserializeObject<T>(responseString);
                }
                catch (Exception ex)
                {
                    if (exceptionHandlerAction is null)
                    {
                        HandleErrors(ex);
                    }
                    else
                    {
                        exceptionHandlerAction.Invoke(ex);
                    }
                }
            }

            // Reached only after a handled error, because every successful path returns from
            // inside a try.
            return default;
        }

        /// <summary>
        /// Same flow as Get, with a JSON body sent by PATCH. The reply is always parsed as JSON
        /// into T, with no separate path for string.
        /// </summary>
        protected async Task<T> Patch<T>(string url, object body, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
        {
            if (needAuthentication)
            {
                var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get("KUserData", ""));
                if (userInfo is null || string.IsNullOrEmpty(userInfo.SessionToken))
                {
                    return default;
                }
                else
                {
                    try
                    {
                        IFlurlRequest flurlrequest = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);

                        if (queryPramas != null)
                        {
                            flurlrequest.SetQueryParams(queryPramas);
                        }
                        return await flurlrequest.PatchJsonAsync(body).ReceiveJson<T>();
                    }
                    catch (Exception ex)
                    {
                        if (exceptionHandlerAction is null)
                        {
                            HandleErrors(ex);
                        }
                        else
                        {
                            exceptionHandlerAction.Invoke(ex);
                        }

                    }
                }
            }
            else
            {
                try
                {
                    if (queryPramas != null)
                    {
                        return await url.SetQueryParams(queryPramas).PatchJsonAsync(body).ReceiveJson<T>();
                    }
                    return await url.PatchJsonAsync(body).ReceiveJson<T>();
                }
                catch (Exception ex)
                {
                    if (exceptionHandlerAction is null)
                    {
                        HandleErrors(ex);
                    }
                    else
                    {
                        exceptionHandlerAction.Invoke(ex);
                    }
                }
            }

            return default;
        }

        /// <summary>
        /// Like Patch, but sends the JSON body with PUT.
        /// </summary>
        protected async Task<T> Put<T>(string url, object body, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
        {
            if (needAuthentication)
            {
                var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get("KUserData", ""));
                if (userInfo is null || string.IsNullOrEmpty(userInfo.SessionToken))
                {
                    return default;
                }
                else
                {
                    try
                    {
                        IFlurlRequest flurlrequest = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);

                        if (queryPramas != null)
                        {
                            flurlrequest.SetQueryParams(queryPramas);
                        }
                        return await flurlrequest.PutJsonAsync(body).ReceiveJson<T>();
                    }
                    catch (Exception ex)
                    {
                        if (exceptionHandlerAction is null)
                        {
                            HandleErrors(ex);
                        }
                        else
                        {
                            exceptionHandlerAction.Invoke(ex);
                        }

                    }
                }
            }
            else
            {
                try
                {
                    if (queryPramas != null)
                    {
                        return await url.SetQueryParams(queryPramas).PutJsonAsync(body).ReceiveJson<T>();
                    }
                    return await url.PutJsonAsync(body).ReceiveJson<T>();
                }
                catch (Exception ex)
                {

                    if (exceptionHandlerAction is null)
                    {
                        HandleErrors(ex);
                    }
                    else
                    {
                        exceptionHandlerAction.Invoke(ex);
                    }
                }
            }
            return default;
        }

        /// <summary>
        /// Like Get, but sends DELETE; there is no request body, and the reply is parsed as JSON
        /// into T.
        /// </summary>
        protected async Task<T> Delete<T>(string url, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
        {
            if (needAuthentication)
            {
                var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get("KUserData", ""));
                if (userInfo is null || string.IsNullOrEmpty(userInfo.SessionToken))
                {
                    return default;
                }
                else
                {
                    try
                    {
                        IFlurlRequest flurlrequest = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);

                        if (queryPramas != null)
                        {
                            flurlrequest.SetQueryParams(queryPramas);
                        }
                        // The query parameters were set on flurlrequest in place above, so the
                        // DELETE goes to the URL that includes them.
                        return await flurlrequest.DeleteAsync().ReceiveJson<T>();
                    }
                    catch (Exception ex)
                    {
                        if (exceptionHandlerAction is null)
                        {
                            HandleErrors(ex);
                        }
                        else
                        {
                            exceptionHandlerAction.Invoke(ex);
                        }

                    }
                }
            }
            else
            {
                try
                {
                    if (queryPramas != null)
                    {
                        return await url.SetQueryParams(queryPramas).DeleteAsync().ReceiveJson<T>();
                    }
                    return await url.DeleteAsync().ReceiveJson<T>();
                }
                catch (Exception ex)
                {
                    if (exceptionHandlerAction is null)
                    {
                        HandleErrors(ex);
                    }
                    else
                    {
                        exceptionHandlerAction.Invoke(ex);
                    }
                }
            }
            // Returned after a handled error, as in the other helpers.
            return default;
        }
    }
}
