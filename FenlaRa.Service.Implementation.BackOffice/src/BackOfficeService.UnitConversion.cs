using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FenlaRaHelp;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;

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
                var factor = UnitConversionQuantityFactor(context, request.ToUnit, request.FromUnit);
                if (factor == 0) return new GetUnitConversionResponse { FailureInformation = "No conversion from " + request.FromUnit + " to " + request.ToUnit };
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
            from = (from ?? string.Empty).Trim();
            to = (to ?? string.Empty).Trim();
            if (string.Equals(from, to, StringComparison.OrdinalIgnoreCase)) return decimal.One;
            var direct = context.UnitConversions.FirstOrDefault(c => c.SourceUnit == from && c.TargetUnit == to);
            if (direct != null && direct.ConversionRatio != 0) return (decimal)direct.ConversionRatio;
            var inverse = context.UnitConversions.FirstOrDefault(c => c.SourceUnit == to && c.TargetUnit == from);
            if (inverse != null && inverse.ConversionRatio != 0) return 1m / (decimal)inverse.ConversionRatio;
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
