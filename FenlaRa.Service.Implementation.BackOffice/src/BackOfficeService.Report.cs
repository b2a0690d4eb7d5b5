/*
 * Answers report and report template queries. Reports count as forms or non-forms by their
 * FormType, where null also means not a form, and ReportsNotForms and ReportForms each give one of
 * the two groups. The public methods build a filtered IQueryable and pass it to ReportQuickOf or
 * ReportTemplatesOf. Those helpers load the rows ordered by name, fetch the related tag, role or
 * report rows for all of them in one query each, and join them in memory, so the number of queries
 * does not grow with the number of rows.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Report
        public GetReportTemplateListResponse GetReportTemplateList(GetReportTemplateListRequest request)
        {
            return Run(request, context =>
            {
                var templates = context.ReportTemplates.AsQueryable();
                // With GetAll set, templates of every user are listed.
                if (!request.GetAll)
                {
                    // An empty UserId falls back to the calling user's id.
                    var userId = request.UserId != Guid.Empty ? request.UserId : request.CurrentUserId;
                    templates = templates.Where(t => t.UserId == userId);
                }
                // The search is a substring match on the template name.
                if (!string.IsNullOrEmpty(request.SearchString)) templates = templates.Where(t => t.Name.Contains(request.SearchString));
                return new GetReportTemplateListResponse { ReportTemplateInformationList = ReportTemplatesOf(context, templates), Success = true };
            });
        }

        public GetReportTemplateListByIdsResponse GetReportTemplateListByIds(GetReportTemplateListByIdsRequest request)
        {
            return Run(request, context =>
            {
                // A null id list is treated as empty and gives no templates.
                var ids = request.ReportTemplateIdList ?? new List<Guid>();
                return new GetReportTemplateListByIdsResponse { ReportTemplateInformationList = ReportTemplatesOf(context, context.ReportTemplates.Where(t => ids.Contains(t.Id))), Success = true };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report.GetBasicReportFormCollectionResponse GetBasicReportFormCollection(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report.GetBasicReportFormCollectionRequest request)
        {
            return Run(request, context =>
            {
                var response = new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report.GetBasicReportFormCollectionResponse { Success = true };
                foreach (var form in ReportForms(context).OrderBy(r => r.Name).ToList())
                    response.InformationCollection.Add(new BasicReportInformation { Id = form.Id, Name = form.Name, Description = form.Description, UserCreated = form.UserCreated, FormType = (FormType)form.FormType.Value });
                return response;
            });
        }

        public GetReportByCategoryResponse LoadReportByCategory(GetReportByCategoryRequest request)
        {
            return Run(request, context =>
            {
                var reports = ReportsNotForms(context);
                // Without SelectAll, only non-form reports tagged with the given list value are
                // kept.
                if (!request.SelectAll) reports = reports.Where(r => context.ReportAndReportTagUdlvXLinks.Any(x => x.ReportId == r.Id && x.UserDefinedListValueId == request.UserDefinedValueId));
                return new GetReportByCategoryResponse { ReportItems = ReportQuickOf(context, reports), Success = true };
            });
        }

        public GetReportByCategoryResponse LoadReports(GetReportByCategoryRequest request)
        {
            return Run(request, context =>
            {
                // The reports that a role of one of the user's positions is given.
                var userId = request.UserId != Guid.Empty ? request.UserId : request.CurrentUserId;
                // Positions come from both link tables; a position found in both is harmless
                // because it is only used in Contains.
                var positions = context.UserAndPositionXLinks.Where(x => x.UserId == userId).Select(x => x.PositionId)
                    .Concat(context.UserPositionYardXLinks.Where(x => x.UserId == userId).Select(x => x.PostionId));
                var roles = context.RoleAndPositionXLinks.Where(x => positions.Contains(x.PositionId)).Select(x => x.RoleId);
                // The whole chain is one composed query: positions, then roles, then the non-form
                // reports linked to any of those roles.
                var reports = ReportsNotForms(context).Where(r => context.ReportToRoleXLinks.Any(x => x.ReportId == r.Id && roles.Contains(x.RoleId)));
                return new GetReportByCategoryResponse { ReportItems = ReportQuickOf(context, reports), Success = true };
            });
        }

        public GetReportByCategoryResponse LoadAllReports(GetReportByCategoryRequest request)
        {
            // Unlike the two methods above, this one includes forms.
            return Run(request, context => new GetReportByCategoryResponse { ReportItems = ReportQuickOf(context, context.Reports), Success = true });
        }

        public GetReportByTypeNameResponse GetReportByTypeName(GetReportByTypeNameRequest request)
        {
            return Run(request, context =>
            {
                // If several reports share a TypeName, the first by name is returned.
                var report = ReportQuickOf(context, context.Reports.Where(r => r.TypeName == request.TypeName)).FirstOrDefault();
                if (report == null) return new GetReportByTypeNameResponse { FailureInformation = "Report " + request.TypeName + " not found" };
                return new GetReportByTypeNameResponse { Report = report, Success = true };
            });
        }

        public GetReportResponse GetReport(GetReportRequest request)
        {
            return Run(request, context =>
            {
                var report = context.Reports.FirstOrDefault(r => r.Id == request.ReportId);
                if (report == null) return new GetReportResponse { FailureInformation = "Report not found" };
                // Returns the full report information rather than the quick form used by the list
                // methods.
                return new GetReportResponse { ReportInformation = ReportInfoOf(report), Success = true };
            });
        }
        #endregion

        private static IQueryable<Report> ReportsNotForms(FenlaRaEntities context)
        {
            // A null FormType counts as not a form, and ReportForms is the exact opposite filter,
            // so every report falls in one group.
            return context.Reports.Where(r => r.FormType == null || r.FormType == (int)FormType.Not_A_Form);
        }

        private static IQueryable<Report> ReportForms(FenlaRaEntities context)
        {
            return context.Reports.Where(r => r.FormType != null && r.FormType != (int)FormType.Not_A_Form);
        }

        private static List<ReportQuickInformation> ReportQuickOf(FenlaRaEntities context, IQueryable<Report> reports)
        {
            // Three queries in all: the reports, their tag links and their role links; with no
            // reports the two link lists are empty.
            var list = reports.OrderBy(r => r.Name).ToList();
            var ids = list.Select(r => r.Id).ToList();
            var tags = context.ReportAndReportTagUdlvXLinks.Where(x => ids.Contains(x.ReportId)).ToList();
            var roles = context.ReportToRoleXLinks.Where(x => ids.Contains(x.ReportId)).ToList();
            return list.Select(r =>
            {
                var info = new ReportQuickInformation { ReportId = r.Id };
                Mapper.Map(r, info);
                // Links are grouped per report in memory from the lists loaded above.
                info.TagIds = tags.Where(x => x.ReportId == r.Id).Select(x => x.UserDefinedListValueId).ToList();
                info.RoleIds = roles.Where(x => x.ReportId == r.Id).Select(x => x.RoleId).ToList();
                return info;
            }).ToList();
        }

        private static ReportInformation ReportInfoOf(Report report)
        {
            var info = new ReportInformation();
            Mapper.Map(report, info);
            // A null FormType is reported as Not_A_Form, and a null Parameters is reported as
            // Guid.Empty.
            info.FormType = report.FormType ?? (int)FormType.Not_A_Form;
            info.Parameters = report.Parameters ?? Guid.Empty;
            return info;
        }

        private static List<ReportTemplateInformation<ReportInformation>> ReportTemplatesOf(FenlaRaEntities context, IQueryable<ReportTemplate> templates)
        {
            var list = templates.OrderBy(t => t.Name).ToList();
            // ReferenceId names the report a template belongs to; templates that share a report
            // need it loaded only once.
            var reportIds = list.Select(t => t.ReferenceId).Distinct().ToList();
            var reports = context.Reports.Where(r => reportIds.Contains(r.Id)).ToList();
            return list.Select(t =>
            {
                var info = new ReportTemplateInformation<ReportInformation>();
                Mapper.Map(t, info);
                var report = reports.FirstOrDefault(r => r.Id == t.ReferenceId);
                // A template whose report no longer exists gets a null ReferenceObject instead of
                // failing.
                info.ReferenceObject = report != null ? ReportInfoOf(report) : null;
                return info;
            }).ToList();
        }
    }
}
