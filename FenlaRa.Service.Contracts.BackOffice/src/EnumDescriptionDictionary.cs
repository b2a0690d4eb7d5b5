/*
 * Builds, for one enum type, a dictionary from each enum member to its Description attribute text.
 * It falls back to the member name when the attribute is absent or its text is empty, and it
 * refuses removal through its own Remove.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class EnumDescriptionDictionary<TEnum> : Dictionary<TEnum, string>
        where TEnum : struct, IComparable, IFormattable, IConvertible
    {
        public EnumDescriptionDictionary()
        {
            // The generic constraints cannot require an enum, so this check runs at construction
            // and throws NotSupportedException for any other struct.
            if (!typeof (TEnum).IsEnum)
                throw new NotSupportedException("Generic parameter T must be of type Enum.");
            foreach (FieldInfo fi in typeof (TEnum).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                // Get description for TEnum. If there is no description available retrieve TEnum name.
                var attributes = fi.GetCustomAttributes(typeof (DescriptionAttribute), true).FirstOrDefault();
                var descriptionAttribute = attributes as DescriptionAttribute;
                if ((descriptionAttribute != null))
                {
                    var description = descriptionAttribute.Description;
                    if (!string.IsNullOrEmpty(description))
                    {
                        Add((TEnum) Enum.Parse(typeof (TEnum), fi.Name), description);
                        continue;
                    }
                }
                // If two members share a numeric value, Enum.Parse yields equal keys, and Add
                // throws ArgumentException for the second one.
                Add((TEnum) Enum.Parse(typeof (TEnum), fi.Name), fi.Name);
            }
        }

        /// <summary>
        /// This hides the base Remove rather than overriding it, so it only blocks calls made
        /// through this type.
        /// </summary>
        public new void Remove(TEnum key)
        {
            throw new InvalidOperationException(string.Format("Items may not be removed from this dictionary as type '{0}' has not changed.", typeof (TEnum).Name));
        }
    }
}
