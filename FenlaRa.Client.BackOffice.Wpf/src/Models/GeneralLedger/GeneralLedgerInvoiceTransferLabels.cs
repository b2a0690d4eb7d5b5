/*
 * Supplies the localized captions for the general ledger invoice transfer screen. Each property
 * looks up its text through Classes.Helper.GetTextOptionsText every time it is read, so nothing is
 * cached and there is no setter or change notification. GeneralLedgerInvoiceTransferViewModel
 * creates one instance and exposes it as Labels for the view to bind to.
 */
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class GeneralLedgerInvoiceTransferLabels : CODE.Framework.Wpf.Mvvm.ViewModel
    { 
        public string Title { get { return Classes.Helper.GetTextOptionsText(TextBindingName.GenericTransferGeneralLedgerInvoices); } }
        public string CurrencyLabel { get { return Classes.Helper.GetTextOptionsText(TextBindingName.Currency); } }
        public string YardLabel { get { return Classes.Helper.GetTextOptionsText(TextBindingName.Yard); } }
        public string StartDateLabel { get { return Classes.Helper.GetTextOptionsText(TextBindingName.StartDate); } }
        public string EndDateLabel { get { return Classes.Helper.GetTextOptionsText(TextBindingName.EndDate); } }
        public string QuickDateLabel { get { return Classes.Helper.GetTextOptionsText(TextBindingName.QuickDate); } }
        public string TransferOptionsLabel { get { return Classes.Helper.GetTextOptionsText(TextBindingName.GeneralLedgerTransferOptions); } }
    }
}
