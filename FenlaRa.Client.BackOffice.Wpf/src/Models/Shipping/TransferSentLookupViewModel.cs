/*
 * Lists the yard transfers of one fixed status and lets the user filter them by transfer number,
 * pick one and close the view. Assigning a non-empty yard selection triggers LoadData, which
 * queries the back-office service on a background worker. LoadData drops duplicate transfer Ids,
 * maps each remaining row to a list model, fills Transfers and binds it to TransferView.
 * TransferView sorts by Description and runs TransferFilter on each refresh. The Clear and Select
 * actions close the view through Controller and leave the chosen transfer, or null, in
 * SelectedTransfer.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
    using FenlaRa.Service.Contracts.BackOffice;

    public class TransferSentLookupViewModel : SearchViewModel, IViewModelExtended
    {
        #region fields
        /// <summary>
        /// Fixed at construction and sent as TransferStatus in every request, so one instance only
        /// ever lists one status.
        /// </summary>
        private readonly TransferSentStatus _status;
        /// <summary>
        /// Only stored and used to re-evaluate actions; nothing in this class reads it when
        /// filtering.
        /// </summary>
        private bool _filterOn;
        private ObservableCollection<TransferSentListDataModel> _transfers = new ObservableCollection<TransferSentListDataModel>();
        private TransferSentListDataModel _selectedTransfer;
        #endregion

        public TransferSentLookupViewModel(TransferSentStatus status) : base(AutoCompleteType.None, false)
        {
            _status = status;

            // The view exists before any data arrives; its Source is assigned only after the first
            // successful load, so a refresh before then has nothing to show.
            TransferView = new CollectionViewSource();
            TransferView.Filter += TransferFilter;
            // The sort names the property by string, so renaming Description on the list model
            // silently stops the sorting.
            TransferView.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));
            // Clear nulls the selection before closing, so the caller can tell "nothing chosen"
            // from a real pick.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearButton).Text, false, (a, o) => this.ClearSelection(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectButton).Text, false, (a, o) => this.Select(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CancelButton).Text, false, (a, o) => this.Cancel(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
            // Search does not call the service again; it only refreshes the view so TransferFilter
            // re-runs against the current TransferNumber over the rows already loaded.
            SearchTransfersCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text, false, (a, o) => this.TransferView.View.Refresh());
        }

        private void Select()
        {
            // With nothing selected the view stays open, so Select never closes with a null
            // result.
            if (this.SelectedTransfer == null)
                return;

            Controller.CloseViewForModel(this);
        }

        private void ClearSelection()
        {
            SelectedTransfer = null;
            Controller.CloseViewForModel(this);
        }

        private static GetYardTransfersByStatusResponse GetYardTransfersByStatus(GetYardTransfersByStatusRequest request)
        {
            // If the call yields null or a different response type, the `as` cast gives null and
            // PopulateNullResponse supplies an object, so LoadData can read Success without a null
            // check.
            var response = new ServiceHelper().Call<IBackOfficeService>(bo => bo.GetYardTransfersByStatus(request)) as GetYardTransfersByStatusResponse ??
                           ServiceHelper.PopulateNullResponse<GetYardTransfersByStatusResponse>();
            return response;
        }

        private void LoadData()
        {
            // The yard Ids are read when the worker runs the request lambda, not when LoadData is
            // entered. Finished transfers are included and voided ones excluded.
            AsyncWorker.Execute(() => GetYardTransfersByStatus(new GetYardTransfersByStatusRequest
                                                               {
                                                                   Yards = SelectedYardCollection.Select(yard => yard.Id).ToList(),
                                                                   IncludeFinished = true,
                                                                   IncludeVoided = false,
                                                                   TransferStatus = (int)_status,
                                                               }),
            response =>
            {
                // On failure the previous Transfers stay in place and only the error text is
                // shown.
                if (response.Success)
                {
                    // Clearing before refilling keeps repeated loads (each new yard selection)
                    // from piling up rows.
                    Transfers.Clear();

                    // GroupBy then First keeps one row per Id, the first one returned: Ids 5, 5, 7
                    // give two models, 5 and 7, built from the first row with Id 5.
                    foreach (var transfer in response.Transfers.GroupBy(y => y.Id).Select(y => y.First()))
                        {
                            // Materials lists item descriptions heaviest first: items A (net 100)
                            // and B (net 300) give [B, A]. ExpectedDate feeds both
                            // TimeExpectedDate and DayExpectedDate.
                            var model = new TransferSentListDataModel
                                            {
                                                Id = transfer.Id,
                                                YardId = transfer.YardId,
                                                OriginationYardName = transfer.YardName,                                                
                                                DestinationYardName = transfer.ToYardName,
                                                DateCreated = transfer.DateCreated,
                                                TransferNumber = transfer.TransferNumber,
                                                DateShipped = transfer.DateShipped,
                                                GrossWeight = transfer.GrossWeight,
                                                TareWeight = transfer.TareWeight,
                                                NetWeight = transfer.NetWeight,
                                                UnitOfMeasure = transfer.UnitOfMeasure,
                                                Description = transfer.Description,
                                                ShipmentType = (ContractShipmentType)transfer.ShipmentType,
                                                Materials = transfer.Items
                                                          .OrderByDescending(itm => itm.NetWeight)
                                                          .Select(itm => itm.Description)
                                                          .ToList(),
                                                BookingNumber = transfer.BookingNumber,
                                                OrderNumber = transfer.OrderNumber,
                                                InternalTransferNumber = transfer.InternalTransferNumber,
                                                Status = (TransferSentStatus)transfer.TransferStatus,
                                                TimeExpectedDate = transfer.ExpectedDate,
                                                DayExpectedDate = transfer.ExpectedDate,
                                            };
                            Transfers.Add(model);
                        }
                    // Rebinding the source after the list is rebuilt makes the view pick up the
                    // new rows with sort and filter applied.
                    this.TransferView.Source = Transfers;
                    this.NotifyChanged("");
                }
                else
                    Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);

            }, this);
        }

        public override ObservableCollection<YardListDataViewModel> SelectedYardCollection
        {
            get { return base.SelectedYardCollection; }
            set
            {
                base.SelectedYardCollection = value;
                // An empty selection updates the base value but skips the service call, so the
                // list keeps its last rows.
                if (value.Count > 0)
                    LoadData();
            }
        }

        void TransferFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null) return;

            var transfer = (TransferSentListDataModel)e.Item;

            // TransferNumber is a nullable long; when it is null, ToString yields an empty string
            // and every row passes.
            if (string.IsNullOrEmpty(this.TransferNumber.ToString()))
            {
                e.Accepted = true;
                return;
            }

            // This is a substring match on the digits, not equality: a filter of 12 accepts 4123
            // and 120 but rejects 1302.
            e.Accepted = transfer.TransferNumber.ToString().Contains(this.TransferNumber.ToString());
            this.NotifyChanged("TransferView");
        }

        #region Phone Elements

        /// <summary>
        /// Each display label looks up its text in TextOptions.TextList; First throws
        /// InvalidOperationException when no entry matches, so a missing text entry fails at
        /// binding time.
        /// </summary>
        public string IncludeVoidedDisplay
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 579).Text + "?"; }
        }

        public bool FilterOn
        {
            get { return _filterOn; }
            set
            {
                _filterOn = value;
                // Action availability is recomputed whenever the flag changes.
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Plain auto-property that raises no change notice; a new value only takes effect when
        /// Search, TriggerSearch or ShowAll refreshes the view.
        /// </summary>
        public long? TransferNumber { get; set; }

        public ViewAction SearchTransfersCommand { get; set; }

        public CollectionViewSource TransferView { get; set; }

        #endregion

        #region Translation Phone Elements

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 691).Text; }
        }

        public string StatusDisplay
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 278).Text + ":"; }
        }

        public string FilterByNumberDisplay
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 534).Text; }
        }

        public string SearchByTransferNumberDisplay
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 533).Text; }
        }

        public string GrossWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossWeight).Text; }
        }

        public string TareWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareWeight).Text; }
        }

        public string NetWeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NetWeight).Text; }
        }

        public string TransferNumberDisplay
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 488).Text; }
        }

        public string UnitsDisplay
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 292).Text; }
        }

        #endregion

        /// <summary>
        /// The setter swaps the collection without notifying or rebinding TransferView, so a
        /// replaced collection is not shown until the next load reassigns Source.
        /// </summary>
        public ObservableCollection<TransferSentListDataModel> Transfers
        {
            get { return _transfers; }
            set { _transfers = value; }
        }

        public TransferSentListDataModel SelectedTransfer
        {
            get { return _selectedTransfer; }
            set
            {
                _selectedTransfer = value;
                // Re-evaluating actions here lets controls bound to the actions react as soon as a
                // row is picked or cleared.
                InvalidateAllActions();
            }
        }

        public bool IsCancel { get; set; }

        internal override void ShowAll()
        {
            // Clearing the number first makes the following refresh accept every loaded transfer.
            TransferNumber = null;
            TransferView.View.Refresh();
        }

        internal override void TriggerSearch()
        {
            // Re-applies sort and filter to the loaded rows without calling the service again.
            TransferView.View.Refresh();
        }

        internal override void ShowAllParent()
        {
            // Intentionally empty: this lookup does nothing when asked to show all at the parent
            // level.
            return;
        }
    }
}
