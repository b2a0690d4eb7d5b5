/*
 * Nine settings tabs, numbered from ProfileSettings at 0 through Search at 8.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings
{
    public enum LocalComputerSettingsTabType
    {
        ProfileSettings,
        Module,
        Buy,
        Sell,
        Peripherals,
        Imaging,
        Printing,
        CheckPrinting,
        Search
    }
}
