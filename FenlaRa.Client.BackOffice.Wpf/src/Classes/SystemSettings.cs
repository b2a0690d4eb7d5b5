namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Display formats shared by the screens.
    /// </summary>
    public static class SystemSettings
    {
        public const string StandardCurrencyFormat = "{0:C2}";
        public const string StandardDateFormat = "MM/dd/yyyy";
        public const string ShortDateFormat = "MM/dd/yy";
    }
}
