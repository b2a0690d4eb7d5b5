/*
 * A WPF view model that lists held shipments and drills down from one shipment to its pack lists,
 * from which a pack list is opened for editing. It has two modes that the two visibility
 * properties switch between: the shipment list and the pack-list list of the selected shipment.
 * ShowAll and TriggerSearch fill ShipmentCollection through background service calls, sorted by
 * the order the response sends. Selecting a shipment switches to pack-list mode and loads that
 * shipment's pack lists. Opening a pack list, the Back action or closing the edit view returns to
 * shipment mode.
 */
using CODE.Framework.Wpf.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using Application = System.Windows.Application;
using Bitmap = System.Drawing.Bitmap;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Search view model for held shipments that have pack lists; the base class supplies the
    /// search string, the selected yards, the action list and async plumbing used here.
    /// </summary>
    public class PackingListByHeldShipmentViewModel : SearchViewModel
    {
        /// <summary>
        /// Set once from the constructor; when true, the list loads itself after the yards load,
        /// and opening a pack list closes this view instead of returning to the shipment list.
        /// </summary>
        private bool _autorun;
        /// <summary>
        /// Holds the most recently loaded thumbnail; each ThumbnailImage call overwrites it.
        /// </summary>
        private BitmapImage _bitmapImage;
        /// <summary>
        /// Backing store for ShipmentCollection.
        /// </summary>
        private ObservableCollection<ShipmentExtendedListDataViewModel> _contractCollection = new ObservableCollection<ShipmentExtendedListDataViewModel>();
        private Visibility _shipmentCollectionVisibility;
        private Visibility _packListCollectionVisibility;
        private ObservableCollection<PackListHeadDataModel> _packListCollection = new ObservableCollection<PackListHeadDataModel>();

        private bool _searchButtonIsEnabledSpecial;
        private string _searchStringSpecial = string.Empty;

        private PackListHeadDataModel _selectedPackList;
        private ShipmentExtendedListDataViewModel _selectedShipment;

        /// <summary>
        /// Starts in shipment mode; the visibility setters run in this order so the search hint
        /// ends as "Shipment".
        /// </summary>
        public PackingListByHeldShipmentViewModel(bool autoRun = false) : base(AutoCompleteType.None, false)
        {
            AllowOneCharacterSearch = true;
            SearchDisplay = Helper.GetTextOptionsText(TextBindingName.PackingSearchShow);
            ShipmentCollectionVisibility = Visibility.Visible;
            PackListCollectionVisibility = Visibility.Collapsed;
            // Back is enabled only while pack lists are shown and returns to the shipment list.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Back),
                false,
                (a, o) => {ResetShipments();},
                (a, o) => PackListCollectionVisibility == Visibility.Visible,
                "",
                "",
                "",
                0,
                false,
                false,
                ViewActionSignificance.Normal,
                null,
                "CODE.Framework-Icon-Previous",
                "",
                "",
                10000));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
                false,
                (a, o) => CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this),
                null,
                "",
                "",
                "",
                0,
                false,
                false,
                ViewActionSignificance.Normal,
                null,
                "CODE.Framework-Icon-ClosePane",
                "",
                "",
                10000));

            // Opens the selected pack list; EditPackList does nothing unless both a shipment and a
            // pack list are selected.
            SelectPackListCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.OpenShipment),
                false,
                (action, o) => EditPackList());

            _autorun = autoRun;
            // The held-shipment request filters by the selected yards, so in autorun the first
            // load waits for the yard collection to finish loading.
            if (autoRun)
            {
                YardCollectionLoadedEventHandler += (s, a) => ShowAllMethod();
            }
        }

        #region Define Actions

        public ViewAction SelectPackListCommand { get; set; }

        #endregion

        /// <summary>
        /// Default collection view over ShipmentCollection, assigned after each load so the
        /// response's sort order can be applied to it.
        /// </summary>
        public ICollectionView Items { get; set; }

        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ShipmentSelect);
            }
        }

        public bool SearchButtonIsEnabledSpecial
        {
            get { return _searchButtonIsEnabledSpecial; }
            set
            {
                _searchButtonIsEnabledSpecial = value;
                NotifyChanged("SearchButtonIsEnabledSpecial");
            }
        }

        /// <summary>
        /// The search button is enabled only when the trimmed text has at least one character, so
        /// an all-blank entry leaves it disabled.
        /// </summary>
        public string SearchStringSpecial
        {
            get
            {
                return _searchStringSpecial;
            }
            set
            {
                SearchButtonIsEnabledSpecial = true;
                _searchStringSpecial = value;
                SearchButtonIsEnabledSpecial = _searchStringSpecial.Trim().Length >= 1;
                NotifyChanged("SearchStringSpecial");
            }
        }

        /// <summary>
        /// Both visibility setters rewrite SearchHintText, so the setter called last decides the
        /// hint; callers set both properties together to switch modes.
        /// </summary>
        public Visibility ShipmentCollectionVisibility
        {
            get { return _shipmentCollectionVisibility; }
            set
            {
                _shipmentCollectionVisibility = value;
                // Visible gives "Shipment", anything else gives "Pack List".
                SearchHintText = _shipmentCollectionVisibility == Visibility.Visible ? "Shipment" : "Pack List";
                NotifyChanged("ShipmentCollectionVisibility");
                InvalidateAllActions();
            }
        }

        public Visibility PackListCollectionVisibility
        {
            get { return _packListCollectionVisibility; }
            set
            {
                _packListCollectionVisibility = value;
                // Mirrors the shipment setter: a visible pack list gives "Pack List", otherwise
                // "Shipment".
                SearchHintText = _packListCollectionVisibility == Visibility.Visible ? "Pack List" : "Shipment";
                NotifyChanged("PackListCollectionVisibility");
                // Re-evaluates action availability, such as Back, which depends on this property.
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// A non-null selection switches the view to pack-list mode and starts loading that
        /// shipment's pack lists; setting null only clears the selection and leaves the mode
        /// unchanged.
        /// </summary>
        public ShipmentExtendedListDataViewModel SelectedShipment
        {
            get { return _selectedShipment; }
            set
            {
                _selectedShipment = value;
                if (_selectedShipment != null)
                    LoadPackLists(_selectedShipment.Id);

                NotifyChanged("SelectedShipment");
                // The display properties are computed from SelectedShipment, so they are
                // re-announced whenever it changes.
                NotifyChanged("SelectedShipmentNumberDisplay");
                NotifyChanged("SelectedShipmentCompanyDisplay");
                NotifyChanged("SelectedShipmentInfoDisplay");
                InvalidateAllActions();
            }
        }

        public string SelectedShipmentNumberDisplay => SelectedShipment == null ? string.Empty : $"#{SelectedShipment.ShipmentNumber.ToString(CultureInfo.InvariantCulture)}";
        public string SelectedShipmentCompanyDisplay => SelectedShipment == null ? string.Empty : SelectedShipment.CompanyName;
        public string SelectedShipmentDescription1Display => SelectedShipment == null ? string.Empty : SelectedShipment.Description1;
        public string SelectedShipmentDescription2Display => SelectedShipment == null ? string.Empty : SelectedShipment.Description2;
        public string SelectedShipmentDescription3Display => SelectedShipment == null ? string.Empty : SelectedShipment.Description3;
        public string SelectedShipmentDescription4Display => SelectedShipment == null ? string.Empty : SelectedShipment.Description4;
        /// <summary>
        /// Joins the non-empty descriptions, each preceded by a line break; with Description1 "A"
        /// and Description3 "C" the result is "\r\nA\r\nC", and with none it is empty.
        /// </summary>
        public string SelectedShipmentInfoDisplay
        {
            get
            {
                var tileText = string.Empty;

                if (!string.IsNullOrEmpty(SelectedShipmentDescription1Display))
                    tileText = $"{tileText}\r\n{SelectedShipmentDescription1Display}";

                if (!string.IsNullOrEmpty(SelectedShipmentDescription2Display))
                    tileText = $"{tileText}\r\n{SelectedShipmentDescription2Display}";

                if (!string.IsNullOrEmpty(SelectedShipmentDescription3Display))
                    tileText = $"{tileText}\r\n{SelectedShipmentDescription3Display}";

                if (!string.IsNullOrEmpty(SelectedShipmentDescription4Display))
                    tileText = $"{tileText}\r\n{SelectedShipmentDescription4Display}";

                return tileText;
            }
        }

        public ObservableCollection<ShipmentExtendedListDataViewModel> ShipmentCollection
        {
            get
            {
                return _contractCollection;
            }
            set
            {
                _contractCollection = value;
                NotifyChanged("ShipmentCollection");
            }
        }

        public ObservableCollection<PackListHeadDataModel> PackListCollection
        {
            get
            {
                return _packListCollection;
            }
            set
            {
                _packListCollection = value;
                NotifyChanged("PackListCollection");
            }
        }

        /// <summary>
        /// Changing the pack list re-evaluates the actions that depend on the selection.
        /// </summary>
        public PackListHeadDataModel SelectedPackList
        {
            get { return _selectedPackList; }
            set
            {
                _selectedPackList = value;
                InvalidateAllActions();
                NotifyChanged("SelectedPackList");
            }
        }

        /// <summary>
        /// Launches the Shipping EditPackList action with the pack list's Id as contractId and the
        /// shipment's ContractId as id.
        /// </summary>
        private void EditPackList()
        {
            if (SelectedShipment == null || SelectedPackList == null)
                return;

            var result =
                Controller.Action("Shipping", "EditPackList",
                    new { contractId = SelectedPackList.Id, id = SelectedShipment.ContractId });
            // In autorun mode this view closes as soon as the edit view is started, so no reset is
            // wired up.
            if (_autorun)
            {
                Controller.CloseViewForModel(this);
                return;
            }
            var viewResult = result.Result as ViewResult;
            // When the edit view closes, the view goes back to the shipment list; a result that is
            // not a ViewResult gets no such hook.
            if (viewResult != null) viewResult.ViewClosed += (s, e) => { ResetShipments(); };
        }

        /// <summary>
        /// Visibility is switched before the selection is cleared; clearing SelectedShipment to
        /// null does not trigger a pack-list load.
        /// </summary>
        private void ResetShipments()
        {
            PackListCollectionVisibility = Visibility.Collapsed;
            ShipmentCollectionVisibility = Visibility.Visible;
            SelectedShipment = null;
            SelectedPackList = null;
        }

        /// <summary>
        /// Calls the back-office service; a null or differently typed reply is replaced by
        /// ServiceHelper.PopulateNullResponse, so callers get a response object to read Success
        /// from.
        /// </summary>
        private static GetShipmentExtendedListResponse GetShipmentExtendedList(GetShipmentExtendedListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetShipmentExtendedList(request)) as GetShipmentExtendedListResponse ??
                           ServiceHelper.PopulateNullResponse<GetShipmentExtendedListResponse>();

            return response;
        }

        /// <summary>
        /// Lists every held shipment with a pack list in the selected yards, ignoring the search
        /// text.
        /// </summary>
        private void ShowAllMethod()
        {
            // The list is emptied before the call, so a failed response leaves it empty; this path
            // shows no error message.
            ShipmentCollection.Clear();

            // The request returns only held shipments that have a pack list, limited to the
            // selected yards.
            AsyncWorker.Execute(() => GetShipmentExtendedList(new GetShipmentExtendedListRequest
            {
                Status = ShipmentStatus.Held,
                SettingsId = ComputerSettings.SettingsId,
                YardIds = SelectedYardCollection.Select(y => y.Id).ToList(),
                WithPackList = true
            }),
                (response) =>
                {
                    if (response.Success)
                    {
                        foreach (var shipment in response.CustomShipmentInfo)
                        {
                            // Thumbnails are looked up on disk per shipment and may be null.
                            var thumbnail = ThumbnailImage(shipment.ShipmentNumber);

                            var shipmentExtended = new ShipmentExtendedListDataViewModel
                            {
                                Id = shipment.Id,
                                ContractId = shipment.ContractId,
                                Date = shipment.DateInFilter,
                                CompanyName = shipment.CompanyName,
                                ShipmentNumber = shipment.ShipmentNumber,
                                InternalShipmentNumber = shipment.InternalShipmentNumber,
                                Description1 = shipment.Text1,
                                Description2 = shipment.Text2,
                                Description3 = shipment.Text3,
                                Description4 = shipment.Text4,
                                ShipmentImage = thumbnail
                            };

                            ShipmentCollection.Add(shipmentExtended);
                        }

                        // Sort rules are added by Sequence value, from 0 through SortOrder.Count,
                        // so rule order follows Sequence and not list position; a value with no
                        // matching rule is skipped.
                        Items = CollectionViewSource.GetDefaultView(ShipmentCollection);
                        if (response.SortOrder.Any())
                        {
                            for (var i = 0; i <= response.SortOrder.Count; i = Convert.ToInt32(i) + 1)
                            {
                                var item = response.SortOrder.FirstOrDefault(itm => itm.Sequence == i);
                                if (item != null)
                                    (Items).SortDescriptions.Add(item.SortDirection == SortOrderType.Ascending
                                        ? new SortDescription(item.FieldName, ListSortDirection.Ascending)
                                        : new SortDescription(item.FieldName, ListSortDirection.Descending));
                            }
                        }
                        Items.Refresh();
                        NotifyChanged("");
                    }
                },
                this);
        }

        /// <summary>
        /// Same wrapping as GetShipmentExtendedList, for the free-text shipment search.
        /// </summary>
        private static GetSearchShipmentsResponse GetSearchShipments(GetSearchShipmentsRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetSearchShipments(request)) as GetSearchShipmentsResponse ??
                           ServiceHelper.PopulateNullResponse<GetSearchShipmentsResponse>();

            return response;
        }




        /// <summary>
        /// Searches held shipments by SearchString in the selected yards, limited by
        /// PackListFilter, and forces shipment mode first.
        /// </summary>
        private void LoadShipments()
        {
            ShipmentCollection.Clear();
            ShipmentCollectionVisibility = Visibility.Visible;
            PackListCollectionVisibility = Visibility.Collapsed;

            AsyncWorker.Execute(() => GetSearchShipments(new GetSearchShipmentsRequest
            {
                SearchText = SearchString,
                Yards = SelectedYardCollection.Select(yard => yard.Id).ToList(),
                Status = ShipmentStatus.Held,
                PackListFilter = true,
                SettingsId =  ComputerSettings.SettingsId,
             }),
                (response) =>
                {
                    if (response.Success)
                    {
                        foreach (var shipment in response.CustomShipmentInfo)
                        {
                            var thumbnail = ThumbnailImage(shipment.ShipmentNumber);

                            // Unlike ShowAllMethod, this mapping leaves InternalShipmentNumber
                            // unset.
                            var shipmentExtended = new ShipmentExtendedListDataViewModel
                            {
                                Id = shipment.Id,
                                ContractId = shipment.ContractId,
                                Date = shipment.DateInFilter,
                                CompanyName = shipment.CompanyName,
                                ShipmentNumber = shipment.ShipmentNumber,
                                Description1 = shipment.Text1,
                                Description2 = shipment.Text2,
                                Description3 = shipment.Text3,
                                Description4 = shipment.Text4,
                                ShipmentImage = thumbnail
                            };

                            ShipmentCollection.Add(shipmentExtended);
                        }

                        Items = CollectionViewSource.GetDefaultView(ShipmentCollection);
                        if (response.SortOrder.Any())
                        {
                            // Same Sequence-ordered walk as in ShowAllMethod: with two rules of
                            // Sequence 1 and 2, i runs 0, 1, 2 and adds sorts for 1 then 2.
                            for (var i = 0; i <= response.SortOrder.Count; i = Convert.ToInt32(i) + 1)
                            {
                                var item = response.SortOrder.FirstOrDefault(itm => itm.Sequence == i);
                                if (item != null)
                                    (Items).SortDescriptions.Add(item.SortDirection == SortOrderType.Ascending
                                        ? new SortDescription(item.FieldName, ListSortDirection.Ascending)
                                        : new SortDescription(item.FieldName, ListSortDirection.Descending));
                            }
                        }
                        Items.Refresh();
                        NotifyChanged("");
                    }
                    else
                    {
                        // Search failures are reported to the user, unlike the show-all path.
                        Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                 this);
        }

        /// <summary>
        /// Same wrapping as the other service helpers, for pack lists of one shipment.
        /// </summary>
        private static GetPackListsByShipmentResponse GetPackListsByShipment(GetPackListsByShipmentRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetPackListsByShipment(request)) as GetPackListsByShipmentResponse ??
                           ServiceHelper.PopulateNullResponse<GetPackListsByShipmentResponse>();

            return response;
        }





        /// <summary>
        /// Switches to pack-list mode before the call returns, so the emptied list shows until the
        /// results arrive.
        /// </summary>
        private void LoadPackLists(Guid shipmentId)
        {
            PackListCollection.Clear();
            ShipmentCollectionVisibility = Visibility.Collapsed;
            PackListCollectionVisibility = Visibility.Visible;

            AsyncWorker.Execute(() => GetPackListsByShipment(new GetPackListsByShipmentRequest
            {
                ShipmentId = shipmentId,
            }),
            (response) =>
            {
                if (response.Success)
                {
                    foreach (var packList in response.PackLists)
                    {
                        var localList = new PackListHeadDataModel();
                        // Mapper.Map copies the head's matching properties; the items are copied
                        // one by one into the local list's Items.
                        CODE.Framework.Core.Utilities.Mapper.Map(packList, localList);
                        foreach (var item in packList.Items)
                        {
                            var detail = new PackListItemDataModel();
                            CODE.Framework.Core.Utilities.Mapper.Map(item, detail);
                            localList.Items.Add(detail);
                        }

                        PackListCollection.Add(localList);
                    }
                }
                else
                {
                    Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                }
            },
                this);
        }





        /// <summary>
        /// Looks for "SD" plus the shipment number plus ".jpg" in the thumbnail folder, e.g. number
        /// 1234 gives SD1234.jpg; a missing file returns null.
        /// </summary>
        private BitmapImage ThumbnailImage(long shipmentNumber)
        {
            var thumbPath = YardOptions.JpeggerThumbnailImagesPath;
            var exists = File.Exists($"{thumbPath}\\SD{shipmentNumber}.jpg");

            if (!exists)
                return null;

            try
            {
                // A file that exists but fails to load is logged and yields null instead of an
                // exception.
                _bitmapImage = new BitmapImage(new Uri($"{thumbPath}\\SD{shipmentNumber}.jpg"));
            }
            catch (Exception e)
            {
                CODE.Framework.Core.Utilities.LoggingMediator.Log(e);
                return null;
            }

            return _bitmapImage;
        }

        /// <summary>
        /// Show-all entry from the base search view.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// Search entry from the base search view; runs the text search.
        /// </summary>
        internal override void TriggerSearch()
        {
            LoadShipments();
        }

        /// <summary>
        /// This view has no parent list to show, so the call does nothing.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
