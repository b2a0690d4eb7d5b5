/*
 * Runs the general ledger transfer screen. The constructor picks a transfer model and parameter
 * view name from YardOptions.AccountingSystemType, then adds the screen actions, starts loading
 * active yards through AsyncWorker, builds the quick-date tiles and reads the accounting license.
 * The Transfer action refuses to run without that license and otherwise calls Transfer on
 * whichever model was chosen, through dynamic dispatch because Model is typed as object.
 * GeneralLedgerResponseObject is a response type carrying transfer groups and an XML transfer log.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.BuyModels;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class GeneralLedgerTransferViewModel : ViewModel
    {
        private GeneralLedgerTransferLabels _labels;

        private List<YardListInformation> _yards;

        /// <summary>
        /// SetModel runs before any loader and throws for any accounting system other than
        /// QuickBooks or flat file, so construction fails for those types before actions or yards
        /// are loaded.
        /// </summary>
        public GeneralLedgerTransferViewModel()
        {
            Labels = new GeneralLedgerTransferLabels();

            SetModel();

            LoadActions();
            LoadYards();
            LoadQuickDates();
            LoadLicense();
        }

        /// <summary>
        /// Holds either a QuickBooksBuyViewModel or a FlatFileBuyViewModel; ParameterView and
        /// TransferTypeName are set together with it in SetModel.
        /// </summary>
        public object Model { get; set; }

        public string TransferTypeName { get; set; }

        public string ParameterView { get; set; }

        private void SetModel()
        {
            switch (YardOptions.AccountingSystemType)
            {
                case AccountingSystemType.Quickbooks:
                    Model = new QuickBooksBuyViewModel();
                    ParameterView = "QuickBooksBuyParameters";
                    TransferTypeName = "QuickBooks";
                    break;
                case AccountingSystemType.FlatFile:
                    Model = new FlatFileBuyViewModel();
                    ParameterView = "FlatFileBuyParameters";
                    TransferTypeName = "Flat File";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void LoadLicense()
        {
            // Only the first license entry whose SoftwareType is Accounting is checked. IsLicensed
            // becomes true only if that entry exists and HasLicense is set; otherwise it keeps its
            // default of false.
            var glLicence = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Accounting);

            if (glLicence != null)
            {
                if (glLicence.HasLicense)
                {
                    IsLicensed = true;
                }
            }
        }

        public GeneralLedgerTransferLabels Labels
        {
            get { return _labels; }
            set
            {
                _labels = value;
                NotifyChanged("Labels");
            }
        }

        public List<YardListInformation> Yards
        {
            get { return _yards; }
            set
            {
                _yards = value;
                NotifyChanged("Yards");
            }
        }

        public ObservableCollection<QuickDateTile> QuickDates { get; set; }

        private static GetYardListResponse GetYardList(GetYardListRequest request)
        {
            // The "as" cast turns a null result or one of another type into null, and that case is
            // replaced by ServiceHelper.PopulateNullResponse, so the LoadYards callback has an
            // object to read Success from.
            var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetYardList(request)) as GetYardListResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetYardListResponse>();
            }

            return response;
        }

        public List<GlAccountNumberInformation> GlAccountNumbers { get; set; }

        private void LoadActions()
        {
            // Three actions are added: Transfer, which runs the license check in Transfer; a
            // transfer-log action that calls the GeneralLedgerTransferLog action on
            // GeneralLedgerController; and Close for this view.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PickupRun_Transfer),
                                       false,
                                       (a, o) => Transfer(),
                                       null,

                                       iconCssClass: "CODE.Framework-Icon-Upload"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.TransferLog),
                                                   false,
                                                   (a, o) => Controller.Action("GeneralLedgerController", "GeneralLedgerTransferLog"),
                                                   null,

                                                   iconCssClass: "CODE.Framework-Icon-Page2"));

            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        private void LoadQuickDates()
        {
            QuickDates =
                new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDateTile>();
        }

        private void LoadYards()
        {
            if (Yards != null)
                Yards.Clear();
            else
                Yards = new List<YardListInformation>();
            // The first lambda fetches only active yards; the second handles the response, and
            // this view model is passed as the third argument to AsyncWorker.Execute.
            AsyncWorker.Execute(() => GetYardList(new GetYardListRequest { ActiveOnly = true }),
                response =>
                    {
                        // On failure the error is shown and Yards stays as cleared above, so no
                        // yards are listed.
                        if (response.Success)
                        {
                            foreach (var yard in response.Yards)
                            {
                                // Items are added to a plain List, which raises no collection
                                // change events, so a new list is assigned afterwards to notify
                                // bound views.
                                Yards.Add(yard);
                            }
                            Yards = new List<YardListInformation>(Yards);
                        }
                        else
                        {
                            response.FailureInformation.ShowError();
                        }
                    },
                this);
        }

        public bool IsLicensed { get; set; }

        /// <summary>
        /// Without a license it shows an error status message and returns. Otherwise the call is
        /// bound at run time, so the chosen model needs an accessible parameterless Transfer method
        /// or a runtime binder exception is thrown.
        /// </summary>
        private void Transfer()
        {
            if (!IsLicensed)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.LicenseNotInstalled), ApplicationStatus.Error);
                return;
            }

            ((dynamic)Model).Transfer();
        }
    }

    /// <summary>
    /// Starts with an empty group list and an XDocument with no root element, so a new instance
    /// holds no groups and an empty log rather than nulls.
    /// </summary>
    public class GeneralLedgerResponseObject : BaseResponse
    {
        public GeneralLedgerResponseObject()
        {
            TransferGroupObjects = new List<GeneralLedgerGroupObject>();
            TransferLog = new System.Xml.Linq.XDocument();
        }
        public List<GeneralLedgerGroupObject> TransferGroupObjects { get; set; }
        public System.Xml.Linq.XDocument TransferLog { get; set; }
    }
}
