/*
 * Wraps a list of SearchedTechnician entries; unlike the other responses, it has no Status or
 * Message.
 */
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
	public class SearchingTechniciansResponse
	{
		public List<SearchedTechnician> Technicians { get; set; }
	}
}
