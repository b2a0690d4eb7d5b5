/*
 * Holds one route step for display, filling the base view model's Text1, Text2 and Image1 slots
 * from the step's instruction text, distance and maneuver type. Image1 picks a turn icon by
 * searching the lowercased maneuver text for keywords, where the first match wins.
 */
using System;
using System.Windows.Media;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// One driving-direction step of a route, shown as text, distance and a turn icon.
    /// </summary>
    public class DirectionsViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        /// <summary>
        /// Each instance gets a new Id, while RouteId stays empty until assigned and distance
        /// defaults to miles.
        /// </summary>
        public DirectionsViewModel() {
            Id = Guid.NewGuid();
            RouteId = Guid.Empty;
            Sequence = 0;
            Directions = string.Empty;
            Distance = 0;
            DistanceType = DistanceType.Mi;
            ManeuverType = string.Empty;
            Latitude = 0;
            Longitude = 0;
            Coordinates = string.Empty;
        }

        public Guid Id { get; set; }
        public Guid RouteId { get; set; }
        public int Sequence { get; set; }
        public string Directions { get; set; }
        public decimal Distance { get; set; }
        public DistanceType DistanceType { get; set; }
        public string ManeuverType { get; set; }

        public override string Text1 {
            get {
                return Directions;
            }
        }

        public override string Text2 {
            get {
                // Rounds to one decimal and appends the enum name, so 2.46 miles shows as "2.5
                // Miles".
                return Math.Round(Distance, 1) + " " + DistanceType;
            }
        }

        public decimal Latitude { get; set; }

        public decimal Longitude { get; set; }

        public string Coordinates { get; set; }

        public override Brush Image1 {
            get {
                Brush img = null;
                // ManeuverType must not be null here; the constructor sets it to an empty string,
                // which matches no branch and yields no icon.
                string maneuverLowerCase = ManeuverType.ToLowerInvariant();

                // Start and finish are tested first, so they win over any direction word in the
                // same maneuver text.
                if (maneuverLowerCase.Contains("start")) {
                    img = GetBrushFromResource("CODE.Framework-Icon-Home");
                }
                else if (maneuverLowerCase.Contains("finish")) {
                    img = GetBrushFromResource("CODE.Framework-Icon-Yes");
                }
                else if (maneuverLowerCase.Contains("left") && maneuverLowerCase.Contains("right")) {
                    img = GetBrushFromResource("CODE.Framework-Icon-Switch");
                }
                else if (maneuverLowerCase.Contains("straight")) {
                    img = GetBrushFromResource("CODE.Framework-Icon-Out");
                }
                else if (maneuverLowerCase.Contains("merge")) {
                    img = GetBrushFromResource("CODE.Framework-Icon-Shuffle");
                }
                else if (maneuverLowerCase.Contains("left")) {
                    img = GetBrushFromResource("CODE.Framework-Icon-Previous");
                }
                else if (maneuverLowerCase.Contains("right")) {
                    img = GetBrushFromResource("CODE.Framework-Icon-Next");
                }
                else if (maneuverLowerCase.Contains("change")) {
                    img = GetBrushFromResource("CODE.Framework-Icon-Refresh");
                }

                // Null when no keyword matched, for example an empty or "ramp" maneuver, so no
                // icon is shown.
                return img;
            }
        }
    }
}
