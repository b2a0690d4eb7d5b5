using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UserMenu
{
    /// <summary>
    /// View model used to display/edit the user selected menu item
    /// </summary>
    public class EditUserMenuItemViewModel : ViewModel
    {
        /// <summary>
        /// Constructor instantiating various data items
        /// </summary>
        public EditUserMenuItemViewModel()
        {
            // Placeholder so DisplayLastAccess and bindings have an item before LoadData swaps in
            // the real selection.
            WorkingUserMenuItem = new DisplayQuickUserMenuItemDataViewModel();

            GoTopCmd = new ViewAction("Top", false,
                                      (a, o) => MenuItemGoTop());

            // Up is the only move with a can-execute check; it is disabled once the item is
            // already at position 1.
            GoUpCmd = new ViewAction("Up", false,
                                     (a, o) => MenuItemGoUp(),
                                     (a, o) => PositionInList > 1);

            GoDownCmd = new ViewAction("Down", false,
                                    (a, o) => MenuItemGoDown());

            GoBottomCmd = new ViewAction("Bottom", false,
                                      (a, o) => MenuItemGoBottom());

            // Save and Close go into Actions so the framework shows them as view actions; the move
            // commands are separate properties bound from the view.
            Actions.Add(new ViewAction("Save", false, (a, o) => Save(),
                                       design: "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        /// <summary>
        /// Menu item's current position 
        /// </summary>
        public int PositionInList { get; set; }

        /// <summary>
        /// Contributes the "GoTop" to the user menu item
        /// </summary>
        public ViewAction GoTopCmd { get; set; }

        /// <summary>
        /// Contributes the "GoUp" to the user menu item
        /// </summary>
        public ViewAction GoUpCmd { get; set; }

        /// <summary>
        /// Contributes the "Go Down" to the user menu item
        /// </summary>
        public ViewAction GoDownCmd { get; set; }

        /// <summary>
        /// Contributes the "Go Bottom" to the user menu item
        /// </summary>
        public ViewAction GoBottomCmd { get; set; }

        /// <summary>
        /// STores the users selection from the user menu
        /// </summary>
        public DisplayQuickUserMenuItemDataViewModel WorkingUserMenuItem { get; set; }

        /// <summary>
        /// Fromats the display for the last access date
        /// </summary>
        public string DisplayLastAccess
        {
            get { return WorkingUserMenuItem.LastAccess.ToLongDateString() + " : " + WorkingUserMenuItem.LastAccess.ToLongTimeString(); }
        }

        /// <summary>
        /// Loads the selected menu item data
        /// </summary>
        /// <param name="selectedUserMenuItem">The selected menu item to load</param>
        public void LoadData(DisplayQuickUserMenuItemDataViewModel selectedUserMenuItem)
        {
            WorkingUserMenuItem = selectedUserMenuItem;
            // Edits work on this local copy; the item itself is left alone until Save, so Close
            // without saving keeps the old position.
            PositionInList = WorkingUserMenuItem.PositionInList;
        }

        /// <summary>
        /// Saves the info records
        /// </summary>
        public void Save()
        {
            // Writing back also refreshes the item's Number1 text through its PositionInList
            // setter.
            WorkingUserMenuItem.PositionInList = PositionInList;

            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Set the user's selected menu item's position to top of the list
        /// </summary>
        public void MenuItemGoTop()
        {
            // Top is position 1, the lowest value the Up command allows.
            PositionInList = 1;
            NotifyChanged("PositionInList");
        }

        /// <summary>
        /// Set the user's selected menu item's position up one in the list
        /// </summary>
        public void MenuItemGoUp()
        {
            // Keeps the position from dropping below 1, even if the command is run without
            // checking can-execute.
            if (PositionInList > 1)
            {
                PositionInList--;
                NotifyChanged("PositionInList");
            }
        }

        /// <summary>
        /// Set the user's selected menu item's position down one in the list
        /// </summary>
        public void MenuItemGoDown()
        {
            // 999 is the same ceiling used for Bottom and as the default for a new item, so Down
            // stops there; e.g. 998 goes to 999, then nothing.
            if (PositionInList < 999)
            {
                PositionInList++;
                NotifyChanged("PositionInList");
            }
        }

        /// <summary>
        /// Set the user's selected menu item's position to bottom of the list
        /// </summary>
        public void MenuItemGoBottom()
        {
            // Bottom uses the same 999 value a new item starts with, so it sorts with the items
            // that have no chosen position.
            PositionInList = 999;
            NotifyChanged("PositionInList");
        }
    }
}
