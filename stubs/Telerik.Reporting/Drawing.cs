// Stand-in for Telerik Reporting (a report renderer not served by any registry): the measurement types of report layouts.
namespace Telerik.Reporting.Drawing
{
    public enum UnitType
    {
        Inch,
        Cm,
        Mm
    }

    public struct Unit
    {
        internal Unit(double value, UnitType type)
        {
            Value = (float)value;
            Type = type;
        }

        public float Value { get; }
        public UnitType Type { get; }

        public static Unit Inch(double value)
        {
            return new Unit(value, UnitType.Inch);
        }
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            Width = width;
            Height = height;
        }

        public Unit Width { get; }
        public Unit Height { get; }
    }
}
