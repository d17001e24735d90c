/*
 * Names a record's current workflow step and lists the actions available from it.
 */
using System.Collections.Generic;

namespace velvivex.core.Models
{
	public class CurrentActivity
	{
		public string CurrentActivityCode { get; set; }

		public string CurrentActivityName { get; set; }

		public List<WorkflowAction> WorkflowActions { get; set; }
	}
}
