namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// The controller names the screens navigate to.
    /// </summary>
    public static class NavigationManager
    {
        public const string BuyModuleName = "Buy";
        public const string InventoryModuleName = "Inventory";
        public const string SharedModuleName = "Shared";
        public const string VirtualKeyboardModuleName = "VirtualKeyboard";
    }
}
