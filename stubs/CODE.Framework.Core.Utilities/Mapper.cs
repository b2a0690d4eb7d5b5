// Stands in for CODE Framework (an outside application framework not served by any registry): Mapper.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CODE.Framework.Core.Utilities
{
    /// <summary>
    /// Copies public readable source properties to like-named, like-typed public writable destination properties;
    /// an enum and an integral type (or their nullable forms) convert by the enum's value.
    /// </summary>
    public static class Mapper
    {
        /// <summary>
        /// Returns false if a property could not be copied (the other properties are still copied).
        /// Callers use it both as Mapper.Map(source, destination) and as source.Map(destination).
        /// </summary>
        public static bool Map(this object source, object destination, MappingOptions options = null)
        {
            if (source == null || destination == null) return false;
            var success = true;
            var sourceProperties = Properties(source.GetType()).Where(p => p.CanRead).ToList();
            var destinationProperties = Properties(destination.GetType()).ToList();
            var pairs = sourceProperties.Select(p => new { Source = p, Name = p.Name }).ToList();
            if (options != null)
            {
                pairs.RemoveAll(p => options.ExcludedFields.Contains(p.Name));
                foreach (var map in options.Maps)
                {
                    var mapped = sourceProperties.FirstOrDefault(p => p.Name == map.SourceField);
                    if (mapped != null) pairs.Add(new { Source = mapped, Name = map.DestinationField });
                }
            }
            foreach (var pair in pairs)
            {
                var target = destinationProperties.FirstOrDefault(p => p.Name == pair.Name);
                if (target == null || target.GetSetMethod() == null) continue;
                try
                {
                    var value = pair.Source.GetValue(source, null);
                    var from = Nullable.GetUnderlyingType(pair.Source.PropertyType) ?? pair.Source.PropertyType;
                    var to = Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType;
                    if (target.PropertyType.IsAssignableFrom(pair.Source.PropertyType))
                        target.SetValue(destination, value, null);
                    else if (value != null && to == from)
                        target.SetValue(destination, value, null);
                    else if (value != null && to.IsEnum != from.IsEnum && Integral(to) && Integral(from))
                        target.SetValue(destination, to.IsEnum ? Enum.ToObject(to, value) : Convert.ChangeType(value, to), null);
                }
                catch (Exception)
                {
                    success = false;
                }
            }
            return success;
        }

        // An enum counts as its underlying integral type.
        private static bool Integral(Type type) => Type.GetTypeCode(type) >= TypeCode.SByte && Type.GetTypeCode(type) <= TypeCode.UInt64;

        // Public instance non-indexer properties; where a derived class hides one by name, the derived one wins.
        private static IEnumerable<PropertyInfo> Properties(Type type) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name).Select(g => g.OrderByDescending(p => Depth(p.DeclaringType)).First());

        private static int Depth(Type type)
        {
            var depth = 0;
            for (; type != null; type = type.BaseType) depth++;
            return depth;
        }
    }

    public class MappingOptions
    {
        public List<string> ExcludedFields { get; set; } = new List<string>();
        public List<Map> Maps { get; set; } = new List<Map>();
    }

    public class Map
    {
        public Map(string sourceField, string destinationField)
        {
            SourceField = sourceField;
            DestinationField = destinationField;
        }

        public string SourceField { get; set; }
        public string DestinationField { get; set; }
    }
}
