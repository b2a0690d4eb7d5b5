namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// Session type codes handed to SessionHelper.ProcessSession.
    /// </summary>
    public static class SessionAmountType
    {
        public const int None = 0;
    }
}
