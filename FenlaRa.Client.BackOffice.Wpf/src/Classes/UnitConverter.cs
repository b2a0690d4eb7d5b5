using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Converts weights, or prices per unit of weight, between units. Piece units (EA, LD,
    /// Actual) have no weight, so a conversion to or from them returns the value unchanged.
    /// </summary>
    public static class UnitConverter
    {
        private static readonly Dictionary<ConversionWeight, decimal> PoundsPerUnit = new Dictionary<ConversionWeight, decimal>
        {
            { ConversionWeight.LB, 1M },
            { ConversionWeight.PerPound, 1M },
            { ConversionWeight.CW, 100M },
            { ConversionWeight.KG, 2.20462262M },
            { ConversionWeight.ST, 2000M },
            { ConversionWeight.NT, 2000M },
            { ConversionWeight.TN, 2000M },
            { ConversionWeight.Ton, 2000M },
            { ConversionWeight.Tons, 2000M },
            { ConversionWeight.GT, 2240M },
            { ConversionWeight.MT, 2204.62262M }
        };

        public static decimal ConvertToUnit(decimal value, string fromUnit, string toUnit, bool isPrice = false)
        {
            return ConvertToUnit(value, UnitOfMeasureHelper.GetConversionWeightEnum(fromUnit), UnitOfMeasureHelper.GetConversionWeightEnum(toUnit), isPrice);
        }

        /// <summary>
        /// A weight is multiplied by the ratio of the unit sizes; a price per unit by its inverse.
        /// </summary>
        public static decimal ConvertToUnit(decimal value, ConversionWeight fromUnit, ConversionWeight toUnit, bool isPrice = false)
        {
            decimal fromPounds, toPounds;
            if (fromUnit == toUnit || !PoundsPerUnit.TryGetValue(fromUnit, out fromPounds) || !PoundsPerUnit.TryGetValue(toUnit, out toPounds))
                return value;
            return isPrice ? value * toPounds / fromPounds : value * fromPounds / toPounds;
        }
    }
}
