/*
 * Keeps the set of reports linked to a reference id and reads it back. The add method treats the
 * request as the complete wanted set: it keeps matching links, removes others and adds new ones,
 * then saves unless BypassSave is set. The get method returns the link rows for the reference as
 * they stand.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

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
                // A null list is read as empty, which removes every report link of the reference.
                // Distinct keeps a repeated report id to a single link.
                var wanted = (request.ReportIdList ?? new List<Guid>()).Distinct().ToList();
                foreach (var link in context.ReportToEntityXLinks.Where(x => x.RefId == request.RefId).ToList())
                {
                    // Example: links to {R1, R2} with wanted {R2, R3} remove R1, keep R2 and add
                    // R3.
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
            // The rows come back in no set order, because the query has no ordering.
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
