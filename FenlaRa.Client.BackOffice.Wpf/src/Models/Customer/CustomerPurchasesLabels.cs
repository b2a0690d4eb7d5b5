namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// Captions for the customer purchases view.
    /// </summary>
    public class CustomerPurchasesLabels
    {
    }
}
