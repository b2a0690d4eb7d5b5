/*
 * Turns a list of selected commodities into candidate inventory items, each with a one-tile
 * preview built from the commodity's text and colours. It then asks the back-office service which
 * existing inventories could serve as each item's parent, and fills those lists when the reply
 * arrives. The user can mark every item to become a parent itself, remove the selected item,
 * cancel, or save. Saving closes the view only when each remaining item is either marked as a
 * parent or has a parent chosen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    /// <summary>
    /// Class CommodityToInventoryCreationViewModel.
    /// </summary>
    public class CommodityToInventoryCreationViewModel : StandardViewModel, IViewModelExtended
    {
        /// <summary>
        /// The _selected commodities
        /// </summary>
        private readonly List<CommodityListDataViewModel> _selectedCommodities;
        /// <summary>
        /// The _commodities
        /// </summary>
        private ObservableCollection<CommodityToInventoryDataViewModel> _commodities = new ObservableCollection<CommodityToInventoryDataViewModel>();

        /// <summary>
        /// Gets or sets the parent image brush.
        /// </summary>
        /// <value>The parent image brush.</value>
        public Brush ParentImageBrush { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="CommodityToInventoryCreationViewModel"/> class.
        /// </summary>
        /// <param name="selectedCommodities">The selected commodities.</param>
        public CommodityToInventoryCreationViewModel(List<CommodityListDataViewModel> selectedCommodities)
        {
            // This brush is loaded before the service call starts because the parent tiles built
            // in LoadExistingInventoryParent copy it into ParentImage.
            ParentImageBrush = GetBrushFromResource("ParentCommodity");
            _selectedCommodities = selectedCommodities;
            selectedCommodities.ForEach(comm =>
            {
                var commodityToInventory = new CommodityToInventoryDataViewModel();
                // The mapper fills the new item from the list entry, which supplies the Id that
                // service results are later matched against.
                Mapper.Map(comm,commodityToInventory);
                commodityToInventory.NewInventoryTileView = new ObservableCollection<InventoryListDescriptionTileModel>()
                {
                    new InventoryListDescriptionTileModel()
                    {
                        // The foreground and background strings are parsed by BrushConverter, so a
                        // colour string it cannot parse throws here and stops construction of the
                        // whole view model.
                        MenuText = comm.MenuText,
                        Foreground = (SolidColorBrush) new BrushConverter().ConvertFromString(comm.ForegroundColor),
                        ForegroundColor = comm.ForegroundColor,
                        BackgroundColor = comm.BackgroundColor,
                        TextSize = comm.TextSize,
                        TileBackgroundBrush = (SolidColorBrush) new BrushConverter().ConvertFromString(comm.BackgroundColor)
                    }
                };
                // Items are added through the property, whose backing field is created at
                // declaration, so the collection is never null here.
                Commodities.Add(commodityToInventory);
                
            });
            // This must run after Commodities is filled, since the reply is matched by Id against
            // these items; items removed before the reply arrives get no parents.
            LoadExistingInventoryParent();
            // First throws if TextList has no entry for a binding code, so every caption used by
            // these five actions must exist in TextList.
            Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MarkAll).Text, false, (a, o) => CheckAll()));
            Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnmarkAll).Text, false, (a, o) => UncheckAll()));
            Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save).Text, false, (a, o) => ValidateAllParent()));
            Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Remove).Text, false, (a, o) => Remove()));
            Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (a, o) => FenlaRa.Client.BackOffice.Wpf.Classes.ViewModelExtensions.Cancel(this)));
        }

        /// <summary>
        /// Checks all.
        /// </summary>
        private void CheckAll()
        {
            foreach (var commodityData in Commodities)
            {
                // A marked item passes validation even when no parent inventory is selected for
                // it.
                commodityData.MakeInventoryParent = true;
            }
        }
        /// <summary>
        /// Uncheck all.
        /// </summary>
        private void UncheckAll()
        {
            foreach (var commodityData in Commodities)
            {
                commodityData.MakeInventoryParent = false;
            }
        }

        /// <summary>
        /// Removes this instance.
        /// </summary>
        private void Remove()
        {
            // Removal affects only Commodities; _selectedCommodities keeps the entry, so it was
            // still part of the service request.
            if (SelectedCommodity == null) return;
            Commodities.Remove(SelectedCommodity);
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is cancel.
        /// </summary>
        /// <value><c>true</c> if this instance is cancel; otherwise, <c>false</c>.</value>
        public bool IsCancel { get; set; }
        /// <summary>
        /// Gets or sets the commodities.
        /// </summary>
        /// <value>The commodities.</value>
        public ObservableCollection<CommodityToInventoryDataViewModel> Commodities
        {
            get { return _commodities; }
            set
            {
                _commodities = value;
                // Only replacing the whole collection goes through this notification; adds and
                // removes rely on ObservableCollection's own change events.
                NotifyChanged("Commodities");
            }
        }
        /// <summary>
        /// Gets or sets the selected commodity.
        /// </summary>
        /// <value>The selected commodity.</value>
        public CommodityToInventoryDataViewModel SelectedCommodity { get; set; }
        /// <summary>
        /// Validates all parent.
        /// </summary>
        private void ValidateAllParent()
        {
            // For example, with two items where one is unmarked and has no
            // SelectedInventoryParent, the message is shown and the view stays open; an empty list
            // passes and the view closes.
            if (Commodities.Any(commodityData => !commodityData.MakeInventoryParent && commodityData.SelectedInventoryParent == null))
            {
                MessageBoxHelper.Show("Please make sure each new inventory item has a parent Inventory or will be created as Parent.");
                return;
            }
            // IsCancel is left untouched on this path.
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Gets the parent inventory from commodity.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetParentInventoryFromCommodityResponse.</returns>
        private static GetParentInventoryFromCommodityResponse GetParentInventoryFromCommodity(
            GetParentInventoryFromCommodityRequest request)
        {
            // If the call result is null or not a GetParentInventoryFromCommodityResponse, the
            // 'as' cast yields null and the object from PopulateNullResponse is returned instead,
            // so the caller can read Success.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetParentInventoryFromCommodity(request)) as GetParentInventoryFromCommodityResponse ?? ServiceHelper.PopulateNullResponse<GetParentInventoryFromCommodityResponse>();
            return response;
        }

        /// <summary>
        /// Loads the existing inventory parent.
        /// </summary>
        private void LoadExistingInventoryParent()
        {
            // With no selected commodities, no request is sent and the parent lists stay empty.
            if (!_selectedCommodities.Any()) return;
            var request = new GetParentInventoryFromCommodityRequest();
            _selectedCommodities.ForEach(cm =>
            {
                var commodity = new CommodityListInformation();
                Mapper.Map(cm, commodity);
                request.Commodities.Add(commodity);
            });
            // The first delegate makes the service call and the second handles its response,
            // adding parent tiles to the matching items.
            AsyncWorker.Execute(() => GetParentInventoryFromCommodity(request),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var inventory in response.InventoryCommodityInfoList)
                        {
                            var dataViewModel =
                                Commodities.FirstOrDefault(comm => comm.Id == inventory.CommodityId);
                            if (dataViewModel == null) continue;
                            inventory.RelatedParentInventoryList.ForEach(parent =>
                            {
                                // Parent tiles carry the parent's own Id and colours plus the
                                // shared parent image, unlike the preview tile built in the
                                // constructor.
                                dataViewModel.InventoryParentList.Add(new InventoryListDescriptionTileModel() {
                                    Id = parent.ParentId,
                                    MenuText = parent.MenuText,
                                    Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(parent.ForegroundColor),
                                    ForegroundColor = parent.ForegroundColor,
                                    BackgroundColor = parent.BackgroundColor,
                                    TextSize = parent.TextSize,
                                    TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(parent.BackgroundColor),
                                    ParentImage = ParentImageBrush
                                });
                            });

                        }
                        // One change notification is raised after all parent lists are filled,
                        // rather than one per added tile.
                        NotifyChanged("");

                    }
                    else
                    {
                        // On failure no parent lists are filled, so each item must be marked as a
                        // parent before saving can pass.
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }
    }
}
