/*
 * Extends BaseResponse with the sign-on or sign-off outcome, a shift flag and optional
 * coordinates; the outcome defaults to false when absent.
 */
namespace Velvivex.Core.Models
{
    public class DutyResponse : BaseResponse
    {
        public bool IsSignOnOffDutySuccessful { get; set; }
        public bool? IsShiftNotEnd { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }
}
