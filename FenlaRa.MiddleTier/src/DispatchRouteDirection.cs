/*
 * Holds one step of a route's directions with maneuver text, a decimal Distance alongside the int
 * DistanceType, a point, and a Coordinates string.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DispatchRouteDirection
    {
        public System.Guid Id { get; set; }
        public System.Guid RouteId { get; set; }
        /// <summary>
        /// Sequence orders steps within a RouteId; nothing here checks that it is unique within a
        /// route.
        /// </summary>
        public int Sequence { get; set; }
        public string ManeuverType { get; set; }
        public string Directions { get; set; }
        public decimal Distance { get; set; }
        public int DistanceType { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string Coordinates { get; set; }
    
        public virtual Route Route { get; set; }
    }
}
