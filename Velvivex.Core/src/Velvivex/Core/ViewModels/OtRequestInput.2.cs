/*
 * A plain holder pairing an OTRequestMode with a string Id.
 */
namespace velvivex.core.ViewModels
{
	public class OTRequestInput
	{
		public OTRequestMode Mode { get; set; }
		public string Id { get; set; }  

		public OTRequestInput ()
		{
		}
	}
}
