/*
 * Holds the mileage of one route within one state, with a Sequence to order the states along the
 * route.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class RouteStateMileageXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid RouteId { get; set; }
        public int State { get; set; }
        public decimal Mileage { get; set; }
        public int Sequence { get; set; }
    
        public virtual Route Route { get; set; }
    }
}
