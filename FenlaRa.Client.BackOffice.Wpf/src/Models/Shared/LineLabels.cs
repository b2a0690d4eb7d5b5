namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// Captions for the ticket lines of the purchase ticket view.
    /// </summary>
    public class TicketLineLabels
    {
    }

    /// <summary>
    /// Captions for the accounts-payable lines of the purchase ticket view.
    /// </summary>
    public class APLineLabels
    {
    }
}
