/*
 * The reply is read top down: resource sets hold resources, and each resource is created as a
 * Location or a Route according to its type hint. A Route holds totals, legs with their itinerary
 * steps, and a path line made of coordinate arrays, while legs reuse Location and BingPoint for
 * their ends. Only members declared here are filled; other keys in the reply are skipped by the
 * serializer.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    // Data contracts of the Bing Maps REST reply (geocode and route), read with DataContractJsonSerializer.
    [DataContract]
    public class BingResponse
    {
        /// <summary>
        /// The DataMember names match the reply's camelCase keys; a key missing from the reply
        /// leaves its property null.
        /// </summary>
        [DataMember(Name = "resourceSets")]
        public BingResourceSet[] ResourceSets { get; set; }
    }

    [DataContract]
    public class BingResourceSet
    {
        /// <summary>
        /// Comes back as an empty array or null when the reply's resources list is empty or absent,
        /// so callers check it before indexing.
        /// </summary>
        [DataMember(Name = "resources")]
        public BingResource[] Resources { get; set; }
    }

    /// <summary>
    /// A reply resource; its "__type" hint picks Location or Route.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Location))]
    [KnownType(typeof(Route))]
    public class BingResource
    {
    }

    /// <summary>
    /// This contract namespace has to equal the namespace part of the reply's type hint, or the
    /// serializer can't match the hint to Location; Route carries the same one for the same reason.
    /// </summary>
    [DataContract(Namespace = "http://schemas.microsoft.com/search/local/ws/rest/v1")]
    public class Location : BingResource
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "point")]
        public BingPoint Point { get; set; }
    }

    [DataContract(Namespace = "http://schemas.microsoft.com/search/local/ws/rest/v1")]
    public class Route : BingResource
    {
        /// <summary>
        /// Names the unit in which the reply states TravelDistance.
        /// </summary>
        [DataMember(Name = "distanceUnit")]
        public string DistanceUnit { get; set; }

        [DataMember(Name = "routeLegs")]
        public BingRouteLeg[] RouteLegs { get; set; }

        [DataMember(Name = "routePath")]
        public BingRoutePath RoutePath { get; set; }

        /// <summary>
        /// Non-nullable doubles, so a value absent from the reply reads as 0.
        /// </summary>
        [DataMember(Name = "travelDistance")]
        public double TravelDistance { get; set; }

        [DataMember(Name = "travelDuration")]
        public double TravelDuration { get; set; }
    }

    [DataContract]
    public class BingPoint
    {
        [DataMember(Name = "coordinates")]
        public double[] Coordinates { get; set; }
    }

    [DataContract]
    public class BingRoutePath
    {
        [DataMember(Name = "line")]
        public BingLine Line { get; set; }
    }

    [DataContract]
    public class BingLine
    {
        /// <summary>
        /// Each inner array holds the coordinates of one point, in the order of the path.
        /// </summary>
        [DataMember(Name = "coordinates")]
        public double[][] Coordinates { get; set; }
    }

    [DataContract]
    public class BingRouteLeg
    {
        [DataMember(Name = "actualStart")]
        public BingPoint ActualStart { get; set; }

        [DataMember(Name = "actualEnd")]
        public BingPoint ActualEnd { get; set; }

        /// <summary>
        /// Leg ends reuse the geocode Location contract, so they carry a name and a point.
        /// </summary>
        [DataMember(Name = "startLocation")]
        public Location StartLocation { get; set; }

        [DataMember(Name = "endLocation")]
        public Location EndLocation { get; set; }

        [DataMember(Name = "itineraryItems")]
        public BingItineraryItem[] ItineraryItems { get; set; }

        [DataMember(Name = "travelDistance")]
        public double TravelDistance { get; set; }
    }

    [DataContract]
    public class BingItineraryItem
    {
        [DataMember(Name = "instruction")]
        public BingInstruction Instruction { get; set; }

        [DataMember(Name = "maneuverPoint")]
        public BingPoint ManeuverPoint { get; set; }

        [DataMember(Name = "travelDistance")]
        public double TravelDistance { get; set; }

        /// <summary>
        /// The key is "warnings" and holds an array for each itinerary step, though the property
        /// name is singular.
        /// </summary>
        [DataMember(Name = "warnings")]
        public BingWarning[] Warning { get; set; }
    }

    [DataContract]
    public class BingInstruction
    {
        [DataMember(Name = "maneuverType")]
        public string ManeuverType { get; set; }

        [DataMember(Name = "text")]
        public string Text { get; set; }
    }

    [DataContract]
    public class BingWarning
    {
        [DataMember(Name = "warningType")]
        public string WarningType { get; set; }

        [DataMember(Name = "text")]
        public string Text { get; set; }
    }
}
