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
        #region UnitOfMeasure
        public GetUnitsOfMeasureItemResponse GetUnitsOfMeasureItem(GetUnitsOfMeasureItemRequest request)
        {
            return Run(request, context =>
            {
                var unit = context.UnitsOfMeasures.FirstOrDefault(u => u.Id == request.Id);
                if (unit == null) return new GetUnitsOfMeasureItemResponse { FailureInformation = "Unit of measure not found" };
                return new GetUnitsOfMeasureItemResponse { Success = true, UnitsofMeasure = UnitsOfMeasureToInformation(unit) };
            });
        }

        public GetUnitsOfMeasureListResponse GetUnitsOfMeasureList(GetUnitsOfMeasureListRequest request)
        {
            return Run(request, context => new GetUnitsOfMeasureListResponse
            {
                Success = true,
                UnitsofMeasure = context.UnitsOfMeasures.OrderBy(u => u.Code).ToList().Select(UnitsOfMeasureToInformation).ToList()
            });
        }

        public GetUnitsOfMeasureListForScaleResponse GetUnitsOfMeasureListForScale(GetUnitsOfMeasureListForScaleRequest request)
        {
            // A scale weighs in the active units that convert to pounds.
            return Run(request, context => new GetUnitsOfMeasureListForScaleResponse
            {
                Success = true,
                UnitsofMeasureForScale = context.UnitsOfMeasures.Where(u => u.IsActive && (u.NtepLbConv != 0 || u.UserLbConv != 0))
                    .OrderBy(u => u.Code).ToList().Select(UnitsOfMeasureToInformation).ToList()
            });
        }

        public SaveUnitsOfMeasureResponse SaveUnitsOfMeasure(SaveUnitsOfMeasureRequest request)
        {
            return Run(request, context =>
            {
                var information = request.UnitsofMeasure;
                if (string.IsNullOrWhiteSpace(information.Code)) return new SaveUnitsOfMeasureResponse { FailureInformation = "A unit of measure needs a code" };
                if (context.UnitsOfMeasures.Any(u => u.Code == information.Code && u.Id != information.Id))
                    return new SaveUnitsOfMeasureResponse { FailureInformation = "The unit code " + information.Code + " is already used" };
                var unit = context.UnitsOfMeasures.FirstOrDefault(u => u.Id == information.Id);
                if (unit == null)
                {
                    unit = new UnitsOfMeasure { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                    context.UnitsOfMeasures.Add(unit);
                }
                unit.Code = information.Code;
                unit.Description = information.Description;
                unit.NtepCode = information.NtepCode;
                unit.NtepLbConv = information.NtepLbConv;
                unit.NtepKgConv = information.NtepKgConv;
                unit.UserCode = information.UserCode;
                unit.UserLbConv = information.UserLbConv;
                unit.UserKgConv = information.UserKgConv;
                unit.DefaultLarge = information.DefaultLarge;
                unit.DefaultSmall = information.DefaultSmall;
                unit.IsActive = information.IsActive;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveUnitsOfMeasureResponse { Success = true };
            });
        }

        private static UnitsofMeasureInformation UnitsOfMeasureToInformation(UnitsOfMeasure unit)
        {
            return new UnitsofMeasureInformation
            {
                Id = unit.Id,
                Code = unit.Code,
                Description = unit.Description,
                NtepCode = unit.NtepCode,
                NtepLbConv = unit.NtepLbConv,
                NtepKgConv = unit.NtepKgConv,
                UserCode = unit.UserCode,
                UserLbConv = unit.UserLbConv,
                UserKgConv = unit.UserKgConv,
                DefaultLarge = unit.DefaultLarge,
                DefaultSmall = unit.DefaultSmall,
                IsActive = unit.IsActive
            };
        }
        #endregion
    }
}
