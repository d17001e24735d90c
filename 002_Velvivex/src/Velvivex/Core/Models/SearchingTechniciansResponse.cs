using System.Collections.Generic;

namespace velvivex.core.Models
{
	/// <summary>
	/// Wraps the search result list.
	/// </summary>
	public class SearchingTechniciansResponse
	{
		public List<SearchedTechnician> Technicians { get; set; }
	}
}
