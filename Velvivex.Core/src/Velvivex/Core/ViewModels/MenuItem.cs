/*
 * Five menu destinations, with AvailableJob kept as its own entry beside Job.
 */
namespace Velvivex.Core.ViewModels
{
    public enum MenuItem
    {
        Map,
        Claim,
        Job,
        AvailableJob,
        OtRequest
    }
}
