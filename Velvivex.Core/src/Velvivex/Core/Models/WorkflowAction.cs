/*
 * Pairs a workflow action's code with its display name.
 */
namespace Velvivex.Core.Models
{
	public class WorkflowAction
	{
		public string ActionCode { get; set; }

		public string ActionName { get; set; }
	}
}
