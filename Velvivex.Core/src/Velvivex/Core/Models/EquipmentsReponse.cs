/*
 * Wraps a list of Equipment, which stays null until set.
 */
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
    public class EquipmentsReponse
    {
        public List<Equipment> ListEquipment { get; set; }
    }
}
