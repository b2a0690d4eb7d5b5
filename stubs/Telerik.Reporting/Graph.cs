// Stand-in for Telerik Reporting (a report renderer not served by any registry): the graph item and the axis settings the client sets on it.
using System;
using System.Collections.Generic;

namespace Telerik.Reporting
{
    public class Graph : ReportItem
    {
        public object DataSource { get; set; }
        public List<GraphCoordinateSystem> CoordinateSystems { get; } = new List<GraphCoordinateSystem>();
    }

    public abstract class GraphCoordinateSystem
    {
    }

    public class CartesianCoordinateSystem : GraphCoordinateSystem
    {
        public GraphAxis XAxis { get; set; } = new GraphAxis();
        public GraphAxis YAxis { get; set; } = new GraphAxis();
    }

    public class GraphAxis
    {
        public string Name { get; set; }
        public GraphScale Scale { get; set; }
        public bool MultiLevelCategoryLabels { get; set; }
        public string LabelFormat { get; set; }
    }

    public abstract class GraphScale
    {
    }

    public enum DateTimeScaleUnits
    {
        Auto,
        Days,
        Months
    }

    public class DateTimeScale : GraphScale
    {
        public double MajorStep { get; set; }
        public DateTime Minimum { get; set; }
        public DateTime Maximum { get; set; }
        public DateTimeScaleUnits BaseUnit { get; set; }
    }

    public class NumericalScale : GraphScale
    {
        public double MajorStep { get; set; }
        public double MinorStep { get; set; }
    }
}
