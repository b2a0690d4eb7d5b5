/*
 * Shows all report templates from the back-office service so the user can choose some, with the
 * templates whose ids were passed in already chosen. Construction starts the load in the
 * background. Each template becomes a tile in ReportTemplateTileList, and tiles whose Id is in the
 * given list are also put in SelectedReportTemplateTileList. Done and Cancel both close the view
 * and differ only in IsCancel, which the caller reads after closing to decide whether to use the
 * selected list.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report.Models;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// Lists every saved report template; the templates whose ids are passed in start out in the
    /// selected list. IsCancel tells the caller whether to take the selection.
    /// </summary>
    public class ReportTemplateLookupViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Chains to the main constructor with an empty list, so no template starts out selected.
        /// </summary>
        public ReportTemplateLookupViewModel() : this(new List<Guid>())
        {
        }

        public ReportTemplateLookupViewModel(List<Guid> preselectedIds)
        {
            ReportTemplateLookupModel = new ReportTemplateLookupModel();
            Actions.Add(new ViewAction("Done", false, (a, o) => Close(false)));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Close(true)));
            // A null list is swapped for an empty one because the load callback calls Contains on
            // it.
            LoadTemplates(preselectedIds ?? new List<Guid>());
        }

        public bool IsCancel { get; set; }

        public ReportTemplateLookupModel ReportTemplateLookupModel { get; private set; }

        private void Close(bool isCancel)
        {
            // Set before the view is closed, so the value is in place when the closing is handled.
            IsCancel = isCancel;
            Controller.CloseViewForModel(this);
        }

        private static GetReportTemplateListResponse GetReportTemplateList(GetReportTemplateListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetReportTemplateList(request)) as GetReportTemplateListResponse ??
                   ServiceHelper.PopulateNullResponse<GetReportTemplateListResponse>();
        }

        private void LoadTemplates(List<Guid> preselectedIds)
        {
            AsyncWorker.Execute(() => GetReportTemplateList(new GetReportTemplateListRequest { GetAll = true }),
                response =>
                {
                    if (!response.Success)
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                        return;
                    }
                    // Each service entry is converted to a ReportTemplateTile and checked once. An
                    // id listed twice in preselectedIds therefore still selects its tile only
                    // once; ids that match no tile are ignored.
                    foreach (var tile in response.ReportTemplateInformationList.ConvertListType<ReportTemplateInformation<ReportInformation>, ReportTemplateTile>())
                    {
                        ReportTemplateLookupModel.ReportTemplateTileList.Add(tile);
                        if (preselectedIds.Contains(tile.Id))
                            ReportTemplateLookupModel.SelectedReportTemplateTileList.Add(tile);
                    }
                }, this, ModelStatus.Loading);
        }
    }
}
