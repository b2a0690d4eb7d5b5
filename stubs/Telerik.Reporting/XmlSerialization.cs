// Stand-in for Telerik Reporting (a report renderer not served by any registry): reads a report layout's XML into the definition objects above.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.XmlSerialization
{
    public class ReportXmlSerializer
    {
        public object Deserialize(XmlReader reader)
        {
            return Read(XElement.Load(reader));
        }

        private static object Read(XElement element)
        {
            var type = typeof(Report).Assembly.GetType("Telerik.Reporting." + element.Name.LocalName);
            var target = Activator.CreateInstance(type == null || type.IsAbstract ? typeof(ReportItem) : type);
            Fill(target, element);
            return target;
        }

        // Attributes set like-named properties, child elements fill like-named collections; other values stay unset.
        private static void Fill(object target, XElement element)
        {
            foreach (var attribute in element.Attributes())
            {
                var property = target.GetType().GetProperty(attribute.Name.LocalName);
                if (property == null || !property.CanWrite) continue;
                try
                {
                    property.SetValue(target, ConvertValue(attribute.Value, property.PropertyType), null);
                }
                catch (Exception)
                {
                }
            }

            foreach (var child in element.Elements())
            {
                var property = target.GetType().GetProperty(child.Name.LocalName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                var value = property == null || property.PropertyType.IsValueType ? null : property.GetValue(target, null);
                var list = value as IList;
                if (list == null)
                {
                    if (value != null) Fill(value, child);
                    continue;
                }
                foreach (var item in child.Elements().Select(Read))
                {
                    try
                    {
                        list.Add(item);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
        }

        private static object ConvertValue(string text, Type type)
        {
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type != typeof(Unit)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            // Only in, cm and mm are read, taken as the last two characters. Text in another unit
            // that Telerik Reporting accepts, such as 12pt, parses its number but then throws
            // FormatException, and Fill's catch leaves that property unset.
            var number = double.Parse(text.Substring(0, text.Length - 2), CultureInfo.InvariantCulture);
            switch (text.Substring(text.Length - 2).ToLowerInvariant())
            {
                case "in":
                    return new Unit(number, UnitType.Inch);
                case "cm":
                    return new Unit(number, UnitType.Cm);
                case "mm":
                    return new Unit(number, UnitType.Mm);
            }
            throw new FormatException(text);
        }
    }
}
