/*
 * Enum helpers for display and parsing: building bindable lists, reading a description or a spaced
 * name, and parsing strings with a default fallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public static class EnumSupport
    {
        public static List< EnumsForBinding< T > > GetEnumForBinding< T >()
        {
            // Yields one EnumsForBinding for each value Enum.GetValues returns, in that order.
            return Enum.GetValues(typeof(T)).Cast<T>().Select(enumValue => new EnumsForBinding<T>(enumValue)).ToList();
        }

        /// <summary>
        /// Gets the "Description" attribute value from an enum, if it doesn't exist returns the split out display name
        /// </summary>
        public static string GetDescription( this Enum enumVal )
        {
            var memInfo = enumVal.GetType().GetMember( enumVal.ToString() );
            // Only the first DescriptionAttribute declared directly on the member is used.
            var attributes = memInfo[0].GetCustomAttributes( typeof( DescriptionAttribute ), false );

            if ( attributes.Length != 0 )
            {
                return ( (DescriptionAttribute)attributes[0] ).Description;
            }

            // Without a description, underscores are removed before camel-case spacing, so
            // First_Name becomes FirstName before SpaceCamelCase runs.
            return StringHelper.SpaceCamelCase( enumVal.ToString().Replace("_", string.Empty) );
        }

        public static T ConvertToEnumType< T >( string value ) where T : struct, IConvertible
        {
            T result;
            // Failed parsing, including null or unknown text, returns default(T), the enum's zero
            // value.
            return Enum.TryParse< T >( value, out result ) ? result : default( T );
        }
    }
}
