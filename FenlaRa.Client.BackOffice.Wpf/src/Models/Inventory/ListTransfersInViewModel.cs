/*
 * Lists the transfers waiting to be received at the current yard and hands the chosen one to the
 * receive-transfer screen. Construction starts an asynchronous service call. When it completes,
 * the transfers are de-duplicated by Id and projected into TransferSentListDataModel rows in
 * TransferList, and that collection's default ICollectionView is exposed as Items.
 * SelectedSortType is an index into SortList; ApplySortListType applies it to Items, and
 * _selectedSortType remembers it. Both the LOAD action and LoadTransferCmd open the selected
 * transfer by Id and close this list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class ListTransfersInViewModel : ViewModel
    {
        /// <summary>
        /// Backing collection for Items, cleared and refilled on each load.
        /// </summary>
        private ObservableCollection<TransferSentListDataModel> _transferList = new ObservableCollection<TransferSentListDataModel>();
        private TransferSentListDataModel _selectedTransferHead;
        /// <summary>
        /// The remembered sort index, applied again once Items exists.
        /// </summary>
        private int _selectedSortType;

        public ListTransfersInViewModel()
        {
            // The load runs asynchronously, so Items stays null until the response arrives; a
            // sort choice made before then is applied once the view exists.
            LoadTransfers();
            LoadSortDescriptions();

            // Behaves the same as the LOAD toolbar action, exposed separately as a bindable
            // command.
            LoadTransferCmd = new ViewAction("", false, (a, o) =>
            {
                LoadTransfer();
            });

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.LOAD), false, (a, o) =>
            {
                LoadTransfer();
            }, null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Download"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) =>
            {
                Controller.CloseViewForModel(this);
            }, null, string.Empty, string.Empty, string.Empty, 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
        }

        public ViewAction LoadTransferCmd { get; set; }

        public string FilterDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FILTER_DISPLAY_LABEL).Text;
            }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 502).Text; }
        }

        public ICollectionView Items { get; set; }
        public TransferSentListDataModel SelectedTransferHead
        {
            get { return _selectedTransferHead; }
            set
            {
                _selectedTransferHead = value;
                // Actions are re-evaluated whenever the selection changes, since LoadTransfer does
                // nothing without a selection.
                InvalidateAllActions();
            }
        }

        public ObservableCollection<TransferSentListDataModel> TransferList
        {
            get { return _transferList; }
            set { _transferList = value; }

        }
        public List<string> SortList { get; set; }
        public int SelectedSortType
        {
            get { return _selectedSortType; }
            set
            {
                // The index is stored before it is applied, so that if Items is still null the
                // choice is kept until LoadTransfers applies it.
                _selectedSortType = value;
                ApplySortListType(value);
                NotifyChanged("SelectedSortType");
            }
        }

        private void LoadSortDescriptions()
        {
            // The order here must match the indexes in ApplySortListType: 0 and 1 sort by
            // DateShipped, 2 and 3 by TransferNumber, 4 and 5 by Description, each pair ascending
            // then descending.
            SortList = new List<string>()
            {
                Classes.Helper.GetTextOptionsText(TextBindingName.LOAD_DATE_ASC),
                Classes.Helper.GetTextOptionsText(TextBindingName.LOAD_DATE_DESC),
                Classes.Helper.GetTextOptionsText(TextBindingName.TRANSFER_NUMBER_ASC),
                Classes.Helper.GetTextOptionsText(TextBindingName.TRANSFER_NUMBER_DESC),
                Classes.Helper.GetTextOptionsText(TextBindingName.DESCRIPTION_ASC),
                Classes.Helper.GetTextOptionsText(TextBindingName.DESCRIPTION_DESC)
            };
        }

        private void ApplySortListType(int index)
        {
            // With no view yet the call does nothing. An index outside 0 to 5, such as -1 for no
            // selection, matches no branch and leaves the current sort as it is.
            if (Items == null)
            {
                return;
            }

            //LOAD DATE ASC
            if (index == 0)
            {
                // Each branch clears before adding, so only one sort key is active on Items at a
                // time.
                Items.SortDescriptions.Clear();
                var sortLoadDate = new SortDescription("DateShipped", ListSortDirection.Ascending);
                Items.SortDescriptions.Add(sortLoadDate);
            }

            //LOAD DATE DESC
            if (index == 1)
            {
                Items.SortDescriptions.Clear();
                var sortLoadDate = new SortDescription("DateShipped", ListSortDirection.Descending);
                Items.SortDescriptions.Add(sortLoadDate);
            }

            //TRANSFER NUMBER ASC
            if (index == 2)
            {
                Items.SortDescriptions.Clear();
                var sortTransferNumber = new SortDescription("TransferNumber", ListSortDirection.Ascending);
                Items.SortDescriptions.Add(sortTransferNumber);
            }

            //TRANSFER NUMBER DESC
            if (index == 3)
            {
                Items.SortDescriptions.Clear();
                var sortTransferNumber = new SortDescription("TransferNumber", ListSortDirection.Descending);
                Items.SortDescriptions.Add(sortTransferNumber);
            }

            //DESCRIPTION ASC
            if (index == 4)
            {
                Items.SortDescriptions.Clear();
                var sortDescription = new SortDescription("Description", ListSortDirection.Ascending);
                Items.SortDescriptions.Add(sortDescription);
            }

            //DESCRIPTION DESC
            if (index == 5)
            {
                Items.SortDescriptions.Clear();
                var sortDescription = new SortDescription("Description", ListSortDirection.Descending);
                Items.SortDescriptions.Add(sortDescription);
            }
        }

        private static GetExistingTransferReceivablesResponse GetExistingTransferReceivables(GetExistingTransferReceivablesRequest request)
        {
            // The result is cast with 'as', so a null reply or a reply of another type both become
            // null and are replaced by ServiceHelper.PopulateNullResponse. The caller then always
            // gets an object whose Success it can test.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetExistingTransferReceivables(request)) as GetExistingTransferReceivablesResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetExistingTransferReceivablesResponse>();
            }

            return response;
        }

        private void LoadTransfers()
        {
            // The list is cleared first, so a failed call leaves it empty.
            TransferList.Clear();

            AsyncWorker.Execute(() =>
            {
                var request = new GetExistingTransferReceivablesRequest()
                {
                    YardId = YardOptions.YardId
                };
                // This runs in the AsyncWorker's first delegate, and the second delegate receives
                // its result.
                return GetExistingTransferReceivables(request);
            }, response =>
            {
                if (response.Success)
                {
                    // Grouping by Id and taking the first of each group keeps only the first
                    // occurrence of each transfer: rows A, B and A again yield A and B.
                    foreach (var trans in response.Transfers.GroupBy(y => y.Id).Select(y => y.First()))
                    {
                        // Materials lists item descriptions heaviest first, so items with net
                        // weights 100 and 500 come out as the 500 one, then the 100 one. The
                        // expected date is split in two: DayExpectedDate keeps the date part.
                        // TimeExpectedDate parses the long time string with Convert.ToDateTime,
                        // which gives that time on the current date, so 14:30:00 becomes today at
                        // 14:30:00. Every row is flagged ListTransfersToReceive.
                        var transferList = new TransferSentListDataModel()
                        {
                            Id = trans.Id,
                            YardId = trans.YardId,
                            OriginationYardName = trans.FromYardName,
                            DateCreated = trans.DateCreated,
                            TransferNumber = trans.TransferNumber,
                            DateShipped = trans.DateShipped,
                            GrossWeight = trans.GrossWeight,
                            TareWeight = trans.TareWeight,
                            NetWeight = trans.NetWeight,
                            UnitOfMeasure = trans.UnitOfMeasure,
                            Description = trans.Description,
                            ShipmentType = (ContractShipmentType)trans.ShipmentType,
                            Materials = trans.Items.OrderByDescending(itm => itm.NetWeight).Select(itm => itm.Description).ToList(),
                            BookingNumber = trans.BookingNumber,
                            OrderNumber = trans.OrderNumber,
                            ListTransfersToReceive = true,
                            InternalTransferNumber = trans.InternalTransferNumber,
                            DayExpectedDate = trans.ExpectedDate.Date,
                            TimeExpectedDate = Convert.ToDateTime(trans.ExpectedDate.ToLongTimeString())
                        };

                        TransferList.Add(transferList);
                    }

                    // The view is built over the filled collection, and the remembered sort is
                    // applied before the refresh, so the first display is already ordered.
                    Items = CollectionViewSource.GetDefaultView(TransferList);
                    ApplySortListType(_selectedSortType);
                    Items.Refresh();
                    // Items has no notifying setter, so this parameterless NotifyChanged call is
                    // what lets bindings see the new view.
                    NotifyChanged();
                }
                else
                {
                    // On failure the list stays empty and Items is not replaced.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private void LoadTransfer()
        {
            // Nothing happens without a selection.
            if (SelectedTransferHead == null)
            {
                return;
            }
            // The receive screen is opened with an anonymous object that carries only the transfer
            // Id, and only then is this list closed.
            Controller.Action("Inventory", "ReceiveTransferIn", new { SelectedTransferHead.Id }, null);
            Controller.CloseViewForModel(this);
        }
    }
}
