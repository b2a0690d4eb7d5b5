/*
 * Drives the screen that transfers invoices to an accounting system. The constructor picks a
 * system-specific model from YardOptions.AccountingSystemType, adds the Transfer and Close
 * actions, starts an asynchronous load of active yards, fills the quick date presets and reads the
 * accounting license. The Transfer action hands off to the chosen model's Transfer method, but
 * only when the license check passed. The dynamic Model is shared state: the action's enabled test
 * reads it, and the yard callback writes the preselected yard into its parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.InvoiceModels;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using ModelStatus = CODE.Framework.Wpf.Mvvm.ModelStatus;
using ServiceHelper = FenlaRa.Client.BackOffice.Wpf.Classes.ServiceHelper;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class GeneralLedgerInvoiceTransferViewModel : CODE.Framework.Wpf.Mvvm.ViewModel
    {
        public GeneralLedgerInvoiceTransferViewModel()
        {
            Labels = new GeneralLedgerInvoiceTransferLabels();
            // SetModel must run first, because the Transfer action's canExecute reads
            // Model.IsLoading and the yard callback writes Model.Parameters. An accounting system
            // type other than Quickbooks or FlatFile throws here and aborts construction.
            SetModel();
            LoadActions();
            LoadYards();
            LoadQuickDates();
            LoadLicense();
        }

        private List<YardListInformation> _yards;

        public GeneralLedgerInvoiceTransferLabels Labels { get; set; }

        /// <summary>
        /// Declared dynamic, so IsLoading, Parameters.YardId and Transfer are resolved at run time
        /// against whichever model SetModel created.
        /// </summary>
        public dynamic Model { get; set; }

        /// <summary>
        /// Holds the name of the parameters view for the chosen system, for example
        /// "FlatFileInvoiceParameters" for FlatFile.
        /// </summary>
        public string ParameterView { get; set; }

        private void SetModel()
        {

            switch(YardOptions.AccountingSystemType)
            {
                case AccountingSystemType.Quickbooks:
                    Model = new QuickbooksInvoiceViewModel();
                    ParameterView = "QuickbooksInvoiceParameters";
                    TransferTypeName = "QuickBooks";
                    break;
                case AccountingSystemType.FlatFile:
                    Model = new FlatFileInvoiceViewModel();
                    ParameterView = "FlatFileInvoiceParameters";
                    TransferTypeName = "Flat File";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void LoadLicense()
        {
            // Only the first license entry for the Accounting module is checked. With no entry, or
            // with HasLicense false, IsLicensed keeps its default of false.
            var license = YardOptions.LicenseList.FirstOrDefault(l => l.SoftwareType == SoftwareModule.Accounting);
            if (license != null && license.HasLicense)
            {
                IsLicensed = true;
            }
        }

        public bool IsLicensed { get; set; }

        public string TransferTypeName { get; set; }

        public ObservableCollection<QuickDate> QuickDates { get; set; } 

        public List<YardListInformation> Yards { get { return _yards; } set { _yards = value; NotifyChanged("Yards"); } }

        private static GetYardListResponse GetYardList(GetYardListRequest request)
        {
            var result = new ServiceHelper().Call((IBackOfficeService service) => service.GetYardList(request)) as GetYardListResponse;
            // A null service result is swapped for ServiceHelper.PopulateNullResponse, so the
            // callback always has a response object on which to check Success.
            return result ?? ServiceHelper.PopulateNullResponse<GetYardListResponse>();
        }

        private void LoadActions()
        {
            // The Transfer action is disabled while the model reports IsLoading.
            Actions.Add(new ViewAction(Classes.Helper.GetTextOptionsText(TextBindingName.Transfer), cmd: (action, o) => TransferCmd(), canExecute:(action, o) =>  !Model.IsLoading, brushResourceKey: "CODE.Framework-Icon-Upload"));
            Actions.Add(new CloseCurrentViewAction(this));
        }

        private void LoadQuickDates()
        {
            if(QuickDates == null)
            {
                QuickDates = new ObservableCollection<QuickDate>();
            }

            // Nine presets are added in this fixed order, and each receives this view model as its
            // owner.
            QuickDates.Add(new QuickDate(QuickDateType.Today, this));
            QuickDates.Add(new QuickDate(QuickDateType.Yesterday, this));
            QuickDates.Add(new QuickDate(QuickDateType.ThisWeek, this));
            QuickDates.Add(new QuickDate(QuickDateType.LastWeek, this));
            QuickDates.Add(new QuickDate(QuickDateType.ThisMonth, this));
            QuickDates.Add(new QuickDate(QuickDateType.LastMonth, this));
            QuickDates.Add(new QuickDate(QuickDateType.CurrentQuarter, this));
            QuickDates.Add(new QuickDate(QuickDateType.LastQuarter, this));
            QuickDates.Add(new QuickDate(QuickDateType.YearToDate, this));
        }

        private void LoadYards()
        {
            // On a repeat call the existing list is emptied and reused instead of being replaced.
            if (Yards != null)
            {
                Yards.Clear();
            }
            else
            {
                Yards = new List<YardListInformation>();
            }

            // Only active yards are listed. The callback fills the list and republishes it as a new
            // instance, and when the configured yard is among them, it is preselected in the model parameters.
            AsyncWorker.Execute(() => GetYardList(new GetYardListRequest { ActiveOnly = true }),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var y in response.Yards)
                        {
                            Yards.Add(y);
                        }
                        Yards = new List<YardListInformation>(Yards);
                        var yard = Yards.FirstOrDefault(y => y.Id == YardOptions.YardId);
                        if (yard != null)
                        {
                            Model.Parameters.YardId = yard.Id;
                        }
                    }
                    else
                    {
                        // On failure Yards stays empty, and no yard is preselected.
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }

                }, this);

        }

        private void TransferCmd()
        {
            // The license is checked when the command runs, so an unlicensed user can still click
            // Transfer and gets an error status message instead.
            if (!IsLicensed)
            {
                StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.NotLicensedForFeature), CODE.Framework.Wpf.Mvvm.ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                return;
            }
            Model.Transfer();
        }
    }
}
