/*
 * Shows a grid of touch buttons taken from the cached button menu for the buy menu. GoToMenu
 * buttons change MenuId and reload the grid. Commodity buttons fetch pricing from the back-office
 * service into CommodityDetails. Empty grid cells up to Rows by Columns are filled with blank
 * buttons. Without a configured buy menu, the constructor adds no actions and schedules the view
 * to close.
 */
using System;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class CommodityPickerViewModel : TouchActionViewModel, IViewModelExtended
    {       
        /// <summary>
        /// The menu currently displayed. It starts at the buy menu, or Guid.Empty when none is set,
        /// and changes as the user navigates.
        /// </summary>
        public Guid MenuId = ComputerSettings.BuyMenuId.GetValueOrDefault();      
        /// <summary>
        /// Target of the Home action. It stays Guid.Empty when no buy menu is set, which
        /// LoadHomeMenu treats as having no home.
        /// </summary>
        public Guid HomeMenuId { get; set; }

        private int _columns = 3;
        public Int32 Columns
        {
            get { return _columns; }
            // Values below 1 are clamped, so 0 or -4 become 1. The grid always has at least one
            // column, and three by default.
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                _columns = value;
                NotifyChanged("Columns");
            }
        }

        private int _rows = 7;
        public Int32 Rows
        {
            get { return _rows; }
            // Same clamp as Columns: at least one row, seven by default.
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                _rows = value;
                NotifyChanged("Rows");
            }
        }

        public CommodityPickerViewModel()
        {
            // Without a configured buy menu there is nothing to show: the user is told, no buttons
            // or actions are added, and the view is closed once it has opened.
            if (!ComputerSettings.BuyMenuId.HasValue)
            {
                MessageBoxHelper.Show("Please set a Buy Menu Id for this Profile.", "", MessageBoxButtons.Ok,
                    MessageBoxImages.Error);
                System.Windows.Application.Current.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new Action(() => Controller.CloseViewForModel(this)));
                return;
            }

            HomeMenuId = ComputerSettings.BuyMenuId.Value;
            LoadTouchActionButtons();

            Actions.Add(new ViewAction("Home", false, (a,o) => LoadHomeMenu()));
            // Select only closes the view. CommodityDetails keeps whatever the last commodity
            // button loaded.
            Actions.Add(new ViewAction("Select", false, (a, o) => Controller.CloseViewForModel(this)));
            Actions.Add(new ViewAction("Cancel", false, (a, o) => this.Cancel()));


        }

        private TouchViewAction _selectedTouchActionButton;
        public TouchViewAction SelectedTouchActionButton
        {
            get { return _selectedTouchActionButton; }
            set
            {
                _selectedTouchActionButton = value;
                NotifyChanged("SelectedTouchActionButton");
            }
        }
        public CommodityListDataViewModel CommodityDetails { get; set; }

        #region Interface CODE.Framework.Wpf.Mvvm.IHasCancelAction Members (

        public bool IsCancel { get; set; }

        #endregion

        /// <summary>
        /// Clears the grid at once, then fetches the menu asynchronously. A null menu shows a
        /// status message and leaves the grid empty.
        /// </summary>
        public void LoadTouchActionButtons()
        {
            TouchActions.Clear();
            AsyncWorker.Execute(() => CacheMenuRepository.Instance.Get(new GetButtonMenuRequest { Id = MenuId, YardId = YardOptions.YardId }), (menu) =>
            {
                if (menu == null)
                {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ButtonOptionsTouchMenuError));
                    return;
                }

                // Copies matching menu values onto this model before the buttons are built.
                Mapper.Map(menu, this);
                foreach (var button in menu.Buttons)
                {
                    var touchAction = new TouchViewAction(button.Caption,TouchActionButtonClicked);
                    Mapper.Map(button, touchAction);
                    TouchActions.Add(touchAction);
                }

                // Filling runs after mapping, so it uses any Rows and Columns values the map set.
                AddButtonsToEmptySpaces();

                // An empty property name signals that every bound property may have changed.
                NotifyChanged(string.Empty);
            }, this);

        }

        public void LoadHomeMenu()
        {
            // Guid.Empty means no home menu, so nothing reloads.
            if (HomeMenuId != Guid.Empty)
            {
                MenuId = HomeMenuId;
                LoadTouchActionButtons();
            }
        }

        public void TouchActionButtonClicked(TouchViewAction action)
        {

            SelectedTouchActionButton = action;

            if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.GoToMenu)
            {
                // With no target id, MenuId stays the same and the current menu is reloaded.
                if (SelectedTouchActionButton.GoToMenuId != null)
                {
                    MenuId = SelectedTouchActionButton.GoToMenuId.Value;
                }

                TouchActions.Clear();

                LoadTouchActionButtons();
                return;
            }

            // Any other behaviour, including the blank filler buttons, only updates the selection.
            if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.CommodityItem)
            {
                LoadCommodityIntoLineItem(SelectedTouchActionButton.CommodityId.Value);
            }
        }



        /// <summary>
        /// Visits every cell of Rows by Columns and adds a blank button where none occupies that
        /// row and column. For example, a 7 by 3 grid has 21 cells, so a menu with five buttons in
        /// distinct cells receives 16 fillers.
        /// </summary>
        private void AddButtonsToEmptySpaces()
        {
            var rows = Rows;
            var columns = Columns;
            for (var rowCount = 0; rowCount < rows; rowCount++)
            {

                for (var columnCount = 0; columnCount < columns; columnCount++)
                {

                    if (!TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount))
                    {
                        TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked)
                        {
                            Row = rowCount,
                            Column = columnCount,
                                BackgroundColor = System.Windows.Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString(),
                           
                        });
                    }
                }
            }

            NotifyChanged("TouchActions");
        }

        private void LoadCommodityIntoLineItem(Guid id)
        {
            // An empty commodity id triggers no pricing request.
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(() => GetCommodityPricing(new GetCommodityPricingRequest { Id = id }), response =>
                {
                    // On failure, the previous CommodityDetails stays and the failure text is
                    // shown.
                    if (response.Success)
                    {
                        // A fresh details object is built on each success. The unit of measure is
                        // set explicitly from ScaleUnit.
                        CommodityDetails = new CommodityListDataViewModel();
                        Mapper.Map(response.CommodityTicketPricing, CommodityDetails);
                        CommodityDetails.UnitOfMeasure = response.CommodityTicketPricing.ScaleUnit;
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
            }
        }

        private static GetCommodityPricingResponse GetCommodityPricing(GetCommodityPricingRequest request)
        {
            // A null reply, or one of another type, is replaced by a populated null response so
            // callers can always read Success.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityPricing(request)) as GetCommodityPricingResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCommodityPricingResponse>();
            }
            return response;
        }
    }
}
