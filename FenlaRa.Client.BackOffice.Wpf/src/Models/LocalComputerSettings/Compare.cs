using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings
{
    /// <summary>
    /// Marks a property that Compare.Detailed checks when looking for edits.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ComparableAttribute : Attribute
    {
    }

    /// <summary>
    /// One [Comparable] property whose value differs between two copies.
    /// </summary>
    public class Variance
    {
        public string PropertyName { get; set; }

        public object ValueA { get; set; }

        public object ValueB { get; set; }
    }

    public static class Compare
    {
        /// <summary>
        /// Lists the [Comparable] properties of T whose values differ between a and b; a null
        /// copy counts as having null values.
        /// </summary>
        public static List<Variance> Detailed<T>(T a, T b)
        {
            var properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(ComparableAttribute), true));
            var variances = new List<Variance>();
            foreach (var property in properties)
            {
                var valueA = a == null ? null : property.GetValue(a, null);
                var valueB = b == null ? null : property.GetValue(b, null);
                if (!Equals(valueA, valueB))
                {
                    variances.Add(new Variance { PropertyName = property.Name, ValueA = valueA, ValueB = valueB });
                }
            }
            return variances;
        }
    }
}
