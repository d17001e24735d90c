/*
 * Reply to a duty sign-on or sign-off. It adds to BaseResponse a success flag, an optional
 * IsShiftNotEnd flag and optional coordinates.
 */
using Newtonsoft.Json;

using velvivex.core.Models;

namespace velvivex.core.Models
{
    public class DutyResponse : BaseResponse
    {
        public bool IsSignOnOffDutySuccessful { get; set; }
        public bool? IsShiftNotEnd { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }
}
