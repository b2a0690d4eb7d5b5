/*
 * Carries a route's start and end text, a list of existing directions, and decimal estimates of
 * duration and distance.
 */
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch {
    public class MapDataModel {
        /// <summary>
        /// The list and both strings start empty rather than null; the two estimates stay zero
        /// until set.
        /// </summary>
        public MapDataModel() {
            ExistingDirections = new List<DirectionsViewModel>();
            Start = string.Empty;
            End = string.Empty;
        }

        public List<DirectionsViewModel> ExistingDirections { get; set; }
        public string Start { get; set; }
        public string End { get; set; }

        public decimal EstimatedDuration { get; set; }
        public decimal EstimatedDistance { get; set; }
    }
}
