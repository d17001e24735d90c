/*
 * Pairs a workflow status code with its name.
 */
namespace Velvivex.Core.Models
{
	public class WorkflowStatus
	{
		public string StatusCode { get; set; }
		public string StatusName { get; set; }
	}
}
