/*
 * Maps a unit-of-measure name to ConversionWeight. A null or empty name uses
 * YardOptions.DefaultScaleWeight's name, and an unparsable one yields PerPound.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    public class UnitOfMeasureHelper
    {
        public static ConversionWeight GetConversionWeightEnum(string unitOfMeasure)
        {
            ConversionWeight uom;

            // TryParse here is case-sensitive, so for example "perpound" falls through to the
            // PerPound default by failing rather than by matching.
            if (Enum.TryParse(string.IsNullOrEmpty(unitOfMeasure) ? YardOptions.DefaultScaleWeight.ToString() : unitOfMeasure, out uom))
            {
                return uom;
            }

            return ConversionWeight.PerPound;
        }
    }
}
