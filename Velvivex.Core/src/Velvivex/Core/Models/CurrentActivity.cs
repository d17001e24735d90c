/*
 * Names the current workflow activity by code and name, with a list of WorkflowAction entries.
 */
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
    public class CurrentActivity
    {
        public string CurrentActivityCode { get; set; }
        public string CurrentActivityName { get; set; }
        public List<WorkflowAction> WorkflowActions { get; set; }
    }
}
