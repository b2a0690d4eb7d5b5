/*
 * Describes a named route for a yard, from a start location to an end location, with options and
 * estimated duration and distance. It collects the directions, dispatch tasks, task logs and
 * per-state mileage tied to it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class Route
    {
        /// <summary>
        /// All four collections start empty rather than null.
        /// </summary>
        public Route()
        {
            this.DispatchRouteDirections = new HashSet<DispatchRouteDirection>();
            this.DispatchTasks = new HashSet<DispatchTask>();
            this.DispatchTaskLogs = new HashSet<DispatchTaskLog>();
            this.RouteStateMileageXLinks = new HashSet<RouteStateMileageXLink>();
        }
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// StartLocationId and EndLocationId have no reference properties here, so code that needs
        /// the locations resolves them separately.
        /// </summary>
        public System.Guid StartLocationId { get; set; }
        public System.Guid EndLocationId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsDisabled { get; set; }
        public System.DateTime DateCreated { get; set; }
        public string RouteOptions { get; set; }
        /// <summary>
        /// The duration is a decimal count of minutes, so fractional minutes are allowed.
        /// </summary>
        public decimal EstimatedDurationInMinutes { get; set; }
        public decimal EstimatedDistance { get; set; }
        /// <summary>
        /// EstimatedDistance has no fixed unit. Its unit is the free string in
        /// EstimatedDistanceUnit, which readers must consult before comparing distances.
        /// </summary>
        public string EstimatedDistanceUnit { get; set; }
    
        public virtual ICollection<DispatchRouteDirection> DispatchRouteDirections { get; set; }
        public virtual ICollection<DispatchTask> DispatchTasks { get; set; }
        public virtual ICollection<DispatchTaskLog> DispatchTaskLogs { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<RouteStateMileageXLink> RouteStateMileageXLinks { get; set; }
    }
}
