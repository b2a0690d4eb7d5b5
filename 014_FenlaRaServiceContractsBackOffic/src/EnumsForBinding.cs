using System;
using System.Linq;
using System.Reflection;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class EnumsForBinding<T>
    {
        public EnumsForBinding(T enumValue)
        {
            ItemType = enumValue;
            // Overflows for enum values outside the int range.
            Value = Convert.ToInt32(enumValue);
            // The first declared name of the value, so an alias added later never replaces it.
            Display = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static).First(f => f.GetValue(null).Equals(enumValue)).Name.Replace('_', ' ');
        }

        /// <summary>
        /// Parameterless constructor leaves all fields at defaults.
        /// </summary>
        public EnumsForBinding()
        {
        }

        public T ItemType { get; set; }
        public string Display { get; set; }
        public int Value { get; set; }
    }
}
