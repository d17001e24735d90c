/*
 * Wrapper for a reply that carries a list of Technician objects.
 */
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
    public class TechniciansResponse
    {
        public List<Technician> Technicians { get; set; }
    }
}
