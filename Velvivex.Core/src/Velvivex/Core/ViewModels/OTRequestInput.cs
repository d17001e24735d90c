/*
 * Carries an OTRequestMode value and a string Id, both settable and unvalidated.
 */
namespace Velvivex.Core.ViewModels
{
    public class OTRequestInput
    {
        public OTRequestMode Mode { get; set; }
        public string Id { get; set; }
    }
}
