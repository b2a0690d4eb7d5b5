/*
 * Shows a grid of touch buttons for a yard's inventory menu, where the user can drill into
 * sub-menus or pick an inventory item. The constructor stores the yard and the starting menu id,
 * then starts an asynchronous load. That load fetches the menu through the cached menu repository,
 * sizes the grid from it, turns each menu button into a TouchViewAction and pads unused cells with
 * blank buttons. Every button sends its clicks to one handler. The handler either swaps MenuId and
 * reloads the grid, or records the chosen inventory id and closes the view.
 */
using System;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using Application = System.Windows.Application;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class InventoryTouchMenuViewModel : TouchActionViewModel, IViewModelExtended
    {
        private Guid _yardId;

        public InventoryTouchMenuViewModel(Guid yardId)
        {
            // The yard id is stored before loading starts, because the load request reads it.
            _yardId = yardId;
            MenuId = ComputerSettings.InventoryMenuId;
            LoadTouchActionButtons();

            // Cancel is a regular view action, kept in Actions and apart from the TouchActions
            // grid.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false,
                (a, o) => { this.Cancel(null); }));
        }

        public InventoryStatusDataViewModel StatusInfo { get; set; }
        public Guid? MenuId;
        private int _columns = 3;
        private int _rows = 7;

        public int Columns
        {
            get { return _columns; }
            set
            {
                // Values below 1 are clamped, so a menu reporting 0 columns still yields a
                // one-column grid.
                if (value < 1)
                {
                    value = 1;
                }

                _columns = value;
                NotifyChanged("Columns");
            }
        }

        public bool IsCancel { get; set; }

        public int Rows
        {
            get { return _rows; }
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

        public Guid SelectedInventoryId { get; set; }

        public TouchViewAction SelectedTouchActionButton { get; set; }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TOUCH_MENU).Text; }
        }

        private void AddButtonsToEmptySpaces()
        {
            // Fills every cell of the Rows × Columns grid that no loaded button occupies with a
            // blank button that has no caption and uses the application's fourth background
            // colour. With the default 3 × 7 grid and five buttons in distinct cells, 16 blanks
            // are added. Blanks share the same click handler.
            int r = Rows;
            int c = Columns;

            for (var rowCount = 0; rowCount < r; rowCount++)
            {
                for (var columnCount = 0; columnCount < c; columnCount++)
                {
                    if (!TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount))
                    {
                        TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked)
                        {
                            Row = rowCount,
                            Column = columnCount,
                            BackgroundColor = Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"].ToString()
                        });
                    }
                }
            }
            NotifyChanged("TouchActions");
        }

        private void LoadTouchActionButtons()
        {
            // Without a menu id there is nothing to request, so the grid is left unchanged here.
            if (!MenuId.HasValue)
            {
                return;
            }
            TouchActions.Clear();
            AsyncWorker.Execute(() =>
            {
                var request = new GetButtonMenuByYardRequest()
                {
                    MenuId = MenuId.Value,
                    YardId = _yardId
                };
                return CacheMenuRepository.Instance.Get(request);
            }, menu =>
            {
                if (menu != null)
                {
                    // The grid size is set before padding, so AddButtonsToEmptySpaces fills the
                    // menu's own dimensions rather than the defaults.
                    Columns = menu.Columns;
                    Rows = menu.Rows;

                    foreach (var btn in menu.Buttons)
                    {
                        TouchViewAction touchButton = new TouchViewAction(btn.Caption, TouchActionButtonClicked);
                        // Copies the service button's data onto the touch button, which was
                        // created with its caption.
                        Mapper.Map(btn, touchButton);
                        TouchActions.Add(touchButton);
                    }

                    AddButtonsToEmptySpaces();
                    NotifyChanged();
                }
                else
                {
                    // A missing menu leaves the grid empty, since it was cleared before the
                    // request, and shows only a status message.
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NO_MENU_ID));
                }
            }, this);
        }

        private void TouchActionButtonClicked(TouchViewAction action)
        {
            SelectedTouchActionButton = action;
            if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.TouchMenu)
            {
                // A menu button without a target reloads the current MenuId.
                if (SelectedTouchActionButton.GoToMenuId != null)
                {
                    MenuId = SelectedTouchActionButton.GoToMenuId.Value;
                }
                TouchActions.Clear();
                LoadTouchActionButtons();
            }
            else if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.ExecuteScript && SelectedTouchActionButton.InventoryId != null && SelectedTouchActionButton.InventoryId != Guid.Empty)
            {
                SelectedInventoryId = SelectedTouchActionButton.InventoryId.Value;
                // The inventory id is stored before the view closes, so it can still be read on
                // this model afterwards. Buttons with no inventory id, or an empty one, do
                // nothing.
                Controller.CloseViewForModel(this);
            }
        }
    }
}
