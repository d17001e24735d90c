/*
 * Provides protected generic HTTP helpers (GET, POST, PATCH, PUT, DELETE) over Flurl for derived
 * services to call. When authentication is requested, each helper reads the user record stored in
 * settings under "KUserData". If that record has no session token, the helper returns default(T)
 * without sending anything; otherwise it adds basic auth. Every failure goes either to the
 * caller's handler or to HandleErrors, and the helper then returns default(T). The one exception
 * is SessionExpiredException, which HandleErrors throws for 401 and 403 and which escapes the
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using MvvmCross.Platform;
using velvivex.core.Models;
using System.Net;
using velvivex.core.Exceptions;
using Plugin.Settings;

namespace velvivex.core.Services
{
	public class BaseApiService
	{
		/// <summary>
		/// Turns a failed call into a message box shown through the IMessageboxService resolved
		/// from Mvx. Exceptions that are neither timeouts nor FlurlHttpException show nothing and
		/// are swallowed, so the caller only sees default(T).
		/// </summary>
		protected static void HandleErrors(Exception ex)
		{
			// The timeout check must come first, because FlurlHttpTimeoutException is a
			// FlurlHttpException and would otherwise fall into the status switch.
			if (ex is FlurlHttpTimeoutException)
			{ 
				Mvx.Resolve<IMessageboxService>().Show("Error", "Request timed out");
				return;
			}

			if (ex is FlurlHttpException)
			{
				try
				{
					var flurlException = (FlurlHttpException)ex;
					switch (flurlException.Call.HttpStatus)
					{
                        case HttpStatusCode.Unauthorized:
                        case HttpStatusCode.Forbidden:
                            // The SessionExpiredException thrown here is caught just below and
                            // thrown again, so it leaves this method instead of being swallowed by
                            // the general catch.
                            throw new SessionExpiredException();
                        case HttpStatusCode.BadRequest:
                            // A body of {"Message":"Name required"} shows "Name required". A body
                            // without that key shows "Bad request". A body that is not JSON
                            // throws, and the general catch below shows "Request failed".
                            var errorResponse = flurlException.GetResponseJson<Dictionary<string, object>>();
                            if (errorResponse != null && errorResponse.ContainsKey("Message"))
                            {
                                Mvx.Resolve<IMessageboxService>().Show("Error", errorResponse["Message"].ToString());
                            }
                            else Mvx.Resolve<IMessageboxService>().Show("Error", "Bad request");
						break;
					case HttpStatusCode.InternalServerError:
						Mvx.Resolve<IMessageboxService>().Show("Error", "Internal server error");
						break;
					default:
						Mvx.Resolve<IMessageboxService>().Show("Error", "Request failed");
						break;

					}
				}
                catch(SessionExpiredException)
				{
                    throw new SessionExpiredException();
				}
                catch(Exception)
				{
					Mvx.Resolve<IMessageboxService>().Show("Error", "Request failed");
				}
			}
		}

		/// <summary>
		/// Returns the response parsed as JSON into T, or default(T) when the call is skipped or
		/// fails.
		/// </summary>
		protected async Task<T>Get<T>(string url, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
		{
			if (needAuthentication)
			{
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
				// default(T) is null for reference types and 0 for numbers. Callers cannot tell a
				// skipped request from a failed one.
				if (userInfo == null || string.IsNullOrEmpty(userInfo.SessionToken)) return default(T);

				try
				{
                    // The gate checks SessionToken, but the credentials sent are
                    // UserData.LoginName and UserData.SessionKey.
                    var request = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);
                    if (queryPramas != null) request.SetQueryParams(queryPramas);
                    return await request.GetJsonAsync<T>();
				}
				catch (Exception ex)
				{
					// A supplied handler replaces HandleErrors entirely, so no message box appears
					// and no session exception is raised.
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
			else
			{
				try
				{
                    if (queryPramas != null) return await url.SetQueryParams(queryPramas).GetJsonAsync<T>();
                    return await url.GetJsonAsync<T>();
                }
				catch (Exception ex)
				{
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
			// Reached only after an exception was handled in either branch.
			return default(T);
		}

		/// <summary>
		/// Unlike Patch, Put and Delete, the response is read as raw text. A string T gets that
		/// text unparsed; any other T is deserialized with Newtonsoft.
		/// </summary>
		protected async Task<T> Post<T>(string url, object body, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
		{
			JsonConvert.SerializeObject(body);

			if (needAuthentication)
			{
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
				if (userInfo == null || string.IsNullOrEmpty(userInfo.SessionToken)) return default(T);

				try
				{
					var request = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);
					if (queryPramas != null) request.SetQueryParams(queryPramas);
					var response = await request.PostJsonAsync(body);
                    var result = await response.Content.ReadAsStringAsync();
					// The cast through object is needed because T cannot be converted straight
					// from string. It also keeps the text from being parsed as JSON, which would
					// fail on plain text.
					if (typeof(T) == typeof(string)) return (T)(object)result;
					return JsonConvert.DeserializeObject<T>(result);
				}
				catch (Exception ex)
				{
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
			else
			{
				try
				{
					// Query parameters, when given, are added before the same raw read as above.
					var response = queryPramas != null ? await url.SetQueryParams(queryPramas).PostJsonAsync(body) : await url.PostJsonAsync(body);
                    var result = await response.Content.ReadAsStringAsync();
					if (typeof(T) == typeof(string)) return (T)(object)result;
					return JsonConvert.DeserializeObject<T>(result);
				}
				catch (Exception ex)
				{
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
            return default(T);
        }

		/// <summary>
		/// Sends the body as JSON and parses the response with ReceiveJson. A string T is therefore
		/// parsed as JSON here, not returned as raw text as in Post.
		/// </summary>
		protected async Task<T> Patch<T>(string url, object body, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
		{
			if (needAuthentication)
			{
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
				if (userInfo == null || string.IsNullOrEmpty(userInfo.SessionToken)) return default(T);

				try
				{
					var request = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);
					if (queryPramas != null) request.SetQueryParams(queryPramas);
					return await request.PatchJsonAsync(body).ReceiveJson<T>();
				}
				catch (Exception ex)
				{
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
			else
			{
				try
				{
					if (queryPramas != null) return await url.SetQueryParams(queryPramas).PatchJsonAsync(body).ReceiveJson<T>();
					return await url.PatchJsonAsync(body).ReceiveJson<T>();
				}
				catch (Exception ex)
				{
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
			return default(T);
		}

		/// <summary>
		/// Same flow as Patch with a PUT verb. The response is parsed as JSON into T, and
		/// default(T) is returned on a skip or a handled failure.
		/// </summary>
		protected async Task<T>Put<T>(string url, object body, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
		{
			JsonConvert.SerializeObject(body);

			if (needAuthentication)
			{
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
				if (userInfo == null || string.IsNullOrEmpty(userInfo.SessionToken)) return default(T);

				try
				{
					var request = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);
					if (queryPramas != null) request.SetQueryParams(queryPramas);
					return await request.PutJsonAsync(body).ReceiveJson<T>();
				}
				catch (Exception ex)
				{
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
			else
			{
				try
				{
					if (queryPramas != null) return await url.SetQueryParams(queryPramas).PutJsonAsync(body).ReceiveJson<T>();
					return await url.PutJsonAsync(body).ReceiveJson<T>();
				}
				catch (Exception ex)
				{
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
			return default(T);
		}

		/// <summary>
		/// Sends no body. The response is still parsed as JSON, so T should match whatever the
		/// server returns for a delete.
		/// </summary>
		protected async Task<T>Delete<T>(string url, object queryPramas = null, bool needAuthentication = false, Action<Exception> exceptionHandlerAction = null)
		{
			if (needAuthentication)
			{
				var userInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
				if (userInfo == null || string.IsNullOrEmpty(userInfo.SessionToken)) return default(T);

				try
				{
					var request = url.WithBasicAuth(userInfo.UserData.LoginName, userInfo.UserData.SessionKey);
					if (queryPramas != null) request.SetQueryParams(queryPramas);
					return await request.DeleteAsync().ReceiveJson<T>();
				}
				catch (Exception ex)
				{
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
			else
			{
				try
				{
					// Query parameters, when given, are added to the URL before the DELETE is
					// sent.
					if (queryPramas != null) return await url.SetQueryParams(queryPramas).DeleteAsync().ReceiveJson<T>();
					return await url.DeleteAsync().ReceiveJson<T>();
				}
				catch (Exception ex)
				{
					if (exceptionHandlerAction == null) HandleErrors(ex);
					else exceptionHandlerAction(ex);
				}
			}
			return default(T);
		}
	}
}
