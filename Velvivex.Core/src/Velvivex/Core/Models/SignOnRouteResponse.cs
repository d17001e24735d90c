/*
 * Reply to a route sign-in or sign-out, adding a success flag read from the
 * IsSignInOutRouteSuccessful JSON field.
 */
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
    public class SignOnRouteResponse : BaseResponse
    {
        [JsonProperty("IsSignInOutRouteSuccessful")]
        public bool IsSignInOutRouteSuccessful { get; set; }
    }
}
