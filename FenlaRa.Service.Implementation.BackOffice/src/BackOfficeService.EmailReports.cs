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
        #region EmailReports
        public AddReportToEntityXLinkResponse AddReportToEntityXLink(AddReportToEntityXLinkRequest request)
        {
            // The reports chosen for the reference (a contract's documents to mail) become its reports.
            return Run(request, context =>
            {
                var wanted = (request.ReportIdList ?? new List<Guid>()).Distinct().ToList();
                foreach (var link in context.ReportToEntityXLinks.Where(x => x.RefId == request.RefId).ToList())
                {
                    if (wanted.Contains(link.ReportId)) wanted.Remove(link.ReportId);
                    else context.ReportToEntityXLinks.Remove(link);
                }
                foreach (var reportId in wanted)
                    context.ReportToEntityXLinks.Add(new ReportToEntityXLink { Id = Guid.NewGuid(), RefId = request.RefId, ReportId = reportId });
                if (!request.BypassSave) context.SaveChanges();
                return new AddReportToEntityXLinkResponse { Success = true };
            });
        }

        public GetReportToEntityXLinkResponse GetReportToEntityXLink(GetReportToEntityXLinkRequest request)
        {
            return Run(request, context => new GetReportToEntityXLinkResponse
            {
                Success = true,
                ReportToEntityXLinkInformationList = context.ReportToEntityXLinks.Where(x => x.RefId == request.RefId)
                    .Select(x => new FenlaRa.Service.Contracts.BackOffice.Information.ReportToEntityXLinkInformation { Id = x.Id, RefId = x.RefId, ReportId = x.ReportId })
                    .ToList()
            });
        }
        #endregion
    }
}
