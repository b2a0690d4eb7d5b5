/*
 * Invoice parameters for the Quickbooks export, adding nothing to the shared base.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.InvoiceModels
{
    public class QuickbooksInvoiceParameters : InvoiceParametersBase
    {
    }
}
