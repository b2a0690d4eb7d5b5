/*
 * Bindable record of an enum value, its int value and a display name with underscores turned into
 * spaces.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class EnumsForBinding<T>
    {
        public EnumsForBinding(T enumValue)
        {
            ItemType = enumValue;
            Value = Convert.ToInt32(enumValue);
            Display = Enum.GetName(typeof(T), enumValue).Replace('_', ' ');
        }

        /// <summary>
        /// Leaves every property at its default.
        /// </summary>
        public EnumsForBinding()
        {
        }

        public T ItemType { get; set; }
        public string Display { get; set; }
        public int Value { get; set; }
    }
}
