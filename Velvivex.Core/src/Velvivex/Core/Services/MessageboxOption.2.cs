/*
 * Pairs a message box option's text with its option type.
 */
namespace velvivex.core.Services
{
	public class MessageboxOption
	{
		public string Text { get; set; }
		public MessageboxOptionType Type { get; set; }
	}
}
