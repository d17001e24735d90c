/*
 * Pairs a message box option's text with its MessageboxOptionType.
 */
namespace Velvivex.Core.Services
{
    public class MessageboxOption
    {
        public string Text { get; set; }
        public MessageboxOptionType Type { get; set; }
    }
}
