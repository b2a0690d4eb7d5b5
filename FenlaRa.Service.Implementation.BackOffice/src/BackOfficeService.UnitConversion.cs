/*
 * Converts quantities and prices between units of measure stored in the entity context. Both
 * conversion operations ask UnitConversionQuantityFactor for a factor. It tries explicit
 * UnitConversions rows in either direction, then the pound equivalents on each UnitsOfMeasures
 * row, and a factor of 0 becomes a failed response. GetUnitOfMeasure reads one unit by Id or by
 * Code.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region UnitConversion
        public GetUnitConversionResponse GetUnitConversion(GetUnitConversionRequest request)
        {
            // Conversion is the factor that takes a price per FromUnit to a price per ToUnit (how many
            // FromUnit one ToUnit is), so price * weight in ToUnit * Conversion is the amount.
            return Run(request, context =>
            {
                // The arguments are in the opposite order to GetConversionFactor. Example:
                // FromUnit LB, ToUnit TON and a row TON to LB with ratio 2000 give 2000, so 0.05
                // per LB becomes 100 per TON.
                var factor = UnitConversionQuantityFactor(context, request.ToUnit, request.FromUnit);
                if (factor == 0) return new GetUnitConversionResponse { FailureInformation = "No conversion from " + request.FromUnit + " to " + request.ToUnit };
                // The whole conversion table is returned as well, ordered by source then target,
                // whatever pair was asked for.
                return new GetUnitConversionResponse
                {
                    Success = true,
                    Conversion = factor,
                    UnitConversions = context.UnitConversions.OrderBy(c => c.SourceUnit).ThenBy(c => c.TargetUnit).ToList()
                        .Select(c => new UnitConversionInformation { SourceUnit = c.SourceUnit, TargetUnit = c.TargetUnit, ConversionRatio = c.ConversionRatio })
                        .ToList()
                };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure.GetUnitOfMeasureResponse GetUnitOfMeasure(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure.GetUnitOfMeasureRequest request)
        {
            return Run(request, context =>
            {
                // IsById chooses lookup by Id or by Code; the first match is used.
                var unit = request.IsById
                    ? context.UnitsOfMeasures.FirstOrDefault(u => u.Id == request.Id)
                    : context.UnitsOfMeasures.FirstOrDefault(u => u.Code == request.Code);
                if (unit == null) return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure.GetUnitOfMeasureResponse { FailureInformation = "Unit of measure not found" };
                return new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure.GetUnitOfMeasureResponse
                {
                    Success = true,
                    Information = new FenlaRa.Service.Contracts.BackOffice.Information.UnitOfMeasure.UnitOfMeasureInformation { Id = unit.Id, Code = unit.Code, Description = unit.Description, IsActive = unit.IsActive }
                };
            });
        }

        public GetConversionFactorResponse GetConversionFactor(GetConversionFactorRequest request)
        {
            // A quantity in FromUnit times the factor is the quantity in ToUnit; a price per FromUnit is divided by it.
            return Run(request, context =>
            {
                // Example: with a factor of 2000, quantity 3 becomes 6000 and a price of 100
                // becomes 0.05. A factor of 0 has already returned, so the division never sees
                // zero.
                var factor = UnitConversionQuantityFactor(context, request.FromUnit, request.ToUnit);
                if (factor == 0) return new GetConversionFactorResponse { FailureInformation = "No conversion from " + request.FromUnit + " to " + request.ToUnit };
                return new GetConversionFactorResponse
                {
                    Success = true,
                    ConvertedValue = request.IsPriceConversion ? request.PreConversionValue / factor : request.PreConversionValue * factor
                };
            });
        }

        /// <summary>
        /// How many "to" units one "from" unit is: 1 for the same unit; a UnitConversions row from "from" to "to"
        /// (or the inverse of one the other way); else the pound conversions of the two units of measure; 0 if none.
        /// </summary>
        private static decimal UnitConversionQuantityFactor(FenlaRaEntities context, string from, string to)
        {
            // Null codes become empty and whitespace is trimmed; codes equal when case is ignored
            // give 1 without a query, so two nulls also give 1.
            from = (from ?? string.Empty).Trim();
            to = (to ?? string.Empty).Trim();
            if (string.Equals(from, to, StringComparison.OrdinalIgnoreCase)) return decimal.One;
            // Rows are matched on the trimmed codes, and a ratio of 0 counts as no row. An inverse
            // row gives 1/ratio, so a ratio of 4 gives 0.25.
            var direct = context.UnitConversions.FirstOrDefault(c => c.SourceUnit == from && c.TargetUnit == to);
            if (direct != null && direct.ConversionRatio != 0) return (decimal)direct.ConversionRatio;
            var inverse = context.UnitConversions.FirstOrDefault(c => c.SourceUnit == to && c.TargetUnit == from);
            if (inverse != null && inverse.ConversionRatio != 0) return 1m / (decimal)inverse.ConversionRatio;
            // Each unit's pound value is UserLbConv when nonzero, else NtepLbConv. For example,
            // 2000 pounds for the from unit and 1 for the to unit give 2000. A missing unit or a
            // zero pound value gives 0.
            var units = context.UnitsOfMeasures.Where(u => u.Code == from || u.Code == to).ToList();
            var fromUnit = units.FirstOrDefault(u => string.Equals(u.Code, from, StringComparison.OrdinalIgnoreCase));
            var toUnit = units.FirstOrDefault(u => string.Equals(u.Code, to, StringComparison.OrdinalIgnoreCase));
            if (fromUnit == null || toUnit == null) return 0;
            var fromPounds = fromUnit.UserLbConv != 0 ? fromUnit.UserLbConv : fromUnit.NtepLbConv;
            var toPounds = toUnit.UserLbConv != 0 ? toUnit.UserLbConv : toUnit.NtepLbConv;
            return toPounds == 0 ? 0 : fromPounds / toPounds;
        }
        #endregion
    }
}
