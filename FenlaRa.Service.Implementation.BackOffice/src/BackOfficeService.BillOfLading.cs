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
        #region BillOfLading
        public SaveBillOfLadingResponse SaveBillOfLading(SaveBillOfLadingRequest request)
        {
            return Run(request, context =>
            {
                var information = request.BillOfLading;
                if (information == null || information.SettingsId == Guid.Empty) return new SaveBillOfLadingResponse { FailureInformation = "No bill of lading was sent" };
                if (information.NameUdlvId == Guid.Empty) return new SaveBillOfLadingResponse { FailureInformation = "The bill of lading needs a name" };
                var id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id;
                if (context.LocalBillOfLadingSettings.Any(b => b.SettingsId == information.SettingsId && b.NameUdlvId == information.NameUdlvId && b.Id != id))
                    return new SaveBillOfLadingResponse { FailureInformation = "This bill of lading is already set up for the profile" };
                var billOfLading = context.LocalBillOfLadingSettings.FirstOrDefault(b => b.Id == id);
                if (billOfLading == null)
                {
                    billOfLading = new LocalBillOfLadingSetting { Id = id };
                    context.LocalBillOfLadingSettings.Add(billOfLading);
                }
                billOfLading.SettingsId = information.SettingsId;
                billOfLading.NameUdlvId = information.NameUdlvId;
                billOfLading.PrintReportId = information.PrintReportId == Guid.Empty ? null : information.PrintReportId;
                billOfLading.Description = information.Description;
                billOfLading.Printer = information.Printer;
                billOfLading.PrintCopies = information.PrintCopies;
                billOfLading.PrintLines = information.PrintLines;
                billOfLading.PdfToJpegger = information.PdfToJpegger;
                if (!request.BypassSave) context.SaveChanges();
                return new SaveBillOfLadingResponse { Success = true };
            });
        }

        public GetBillOfLadingListResponse GetBillOfLadingList(GetBillOfLadingListRequest request)
        {
            return Run(request, context =>
            {
                var billsOfLading = context.LocalBillOfLadingSettings.Include("Report").Include("UserDefinedListValue").Where(b => b.SettingsId == request.SettingsId);
                if (request.Id != Guid.Empty) billsOfLading = billsOfLading.Where(b => b.Id == request.Id);
                var response = new GetBillOfLadingListResponse { Success = true };
                response.BillOfLadingList = billsOfLading.ToList().Select(LocalComputerSettingsBillOfLadingToInformation).OrderBy(b => b.Name).ToList();
                return response;
            });
        }

        public GetBillOfLadingItemResponse GetBillOfLadingItem(GetBillOfLadingItemRequest request)
        {
            return Run(request, context =>
            {
                var billOfLading = context.LocalBillOfLadingSettings.Include("Report").Include("UserDefinedListValue").FirstOrDefault(b => b.Id == request.Id);
                if (billOfLading != null) return new GetBillOfLadingItemResponse { BillOfLading = LocalComputerSettingsBillOfLadingToInformation(billOfLading), Success = true };
                // A new bill of lading: the editor starts from an empty one of the profile.
                if (request.SettingsId == Guid.Empty) return new GetBillOfLadingItemResponse { FailureInformation = "Bill of lading not found" };
                return new GetBillOfLadingItemResponse { BillOfLading = new LocalComputerSettingsBillOfLadingInformation { Id = request.Id, SettingsId = request.SettingsId, PrintReportId = null }, Success = true };
            });
        }
        #endregion
    }
}
