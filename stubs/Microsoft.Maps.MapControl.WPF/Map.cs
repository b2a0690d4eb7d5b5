// Stand-in for the Bing Maps WPF control (Microsoft.Maps.MapControl.WPF, not served by any registry): a plain map control that holds pins and lines at map positions but draws no map tiles.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Maps.MapControl.WPF
{
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class LocationCollection : ObservableCollection<Location>
    {
    }

    public abstract class CredentialsProvider
    {
    }

    public class ApplicationIdCredentialsProvider : CredentialsProvider
    {
        public ApplicationIdCredentialsProvider(string applicationId)
        {
            ApplicationId = applicationId;
        }

        public string ApplicationId { get; set; }
    }

    public abstract class MapMode
    {
    }

    public class RoadMode : MapMode
    {
    }

    /// <summary>
    /// Adds no measure or arrange step of its own, so its children are not placed at their
    /// Position, unlike the Bing Maps MapLayer, which places each child at its map location.
    /// </summary>
    public class MapLayer : Panel
    {
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.RegisterAttached("Position", typeof(Location), typeof(MapLayer));

        public static void SetPosition(DependencyObject element, Location position)
        {
            element.SetValue(PositionProperty, position);
        }

        public static Location GetPosition(DependencyObject element)
        {
            return (Location)element.GetValue(PositionProperty);
        }
    }

    public class Pushpin : ContentControl
    {
        public Location Location
        {
            get { return MapLayer.GetPosition(this); }
            set { MapLayer.SetPosition(this, value); }
        }
    }

    public class MapPolyline : Shape
    {
        public LocationCollection Locations { get; set; }

        /// <summary>
        /// The geometry is always empty, so the line draws nothing, unlike the Bing Maps
        /// MapPolyline, which draws through its Locations.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get { return Geometry.Empty; }
        }
    }

    // The view is a centre, zoom level and heading on the Web Mercator projection, 256 pixels wide at zoom 0.
    public class Map : MapLayer
    {
        private Location _center = new Location(0, 0);

        public CredentialsProvider CredentialsProvider { get; set; }
        public MapMode Mode { get; set; }
        public double ZoomLevel { get; set; }
        public double Heading { get; set; }

        public void SetView(Location center, double zoomLevel, double heading)
        {
            _center = center;
            ZoomLevel = zoomLevel;
            Heading = heading;
        }

        public void SetView(IEnumerable<Location> locations, Thickness margin, double heading)
        {
            var list = locations.ToList();
            double west = list.Min(l => l.Longitude), east = list.Max(l => l.Longitude);
            double north = Y(list.Max(l => l.Latitude)), south = Y(list.Min(l => l.Latitude));
            _center = new Location(Latitude((north + south) / 2), (west + east) / 2);
            var width = Math.Max(1, ActualWidth - margin.Left - margin.Right) / 256;
            var height = Math.Max(1, ActualHeight - margin.Top - margin.Bottom) / 256;
            var fit = Math.Min(width / Math.Max((east - west) / 360, 1e-9), height / Math.Max(south - north, 1e-9));
            ZoomLevel = Math.Max(1, Math.Min(21, Math.Log(fit, 2)));
            Heading = heading;
        }

        public Location ViewportPointToLocation(Point viewportPoint)
        {
            var size = 256 * Math.Pow(2, ZoomLevel);
            var x = (_center.Longitude + 180) / 360 + (viewportPoint.X - ActualWidth / 2) / size;
            var y = Y(_center.Latitude) + (viewportPoint.Y - ActualHeight / 2) / size;
            return new Location(Latitude(y), x * 360 - 180);
        }

        // Latitude to the 0..1 Mercator y (0 at the north edge), and back.
        private static double Y(double latitude)
        {
            var sin = Math.Sin(latitude * Math.PI / 180);
            return 0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI);
        }

        private static double Latitude(double y)
        {
            return 90 - 360 * Math.Atan(Math.Exp((y - 0.5) * 2 * Math.PI)) / Math.PI;
        }
    }
}
