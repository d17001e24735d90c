/*
 * Wrapper for a reply that carries a list of Equipment in ListEquipment.
 */
using System.Collections.Generic;

namespace velvivex.core.Models
{
    public class EquipmentsReponse
    {
        public List<Equipment> ListEquipment { get; set; }
    }
}
