/*
 * Shares Parameters, Transfer, Complete, AddLog and GetDllLocation with the buy view model. It
 * adds GetInvoices, whose flag sets whether modified invoices are included in the grouped ledger
 * objects it returns.
 */
using FenlaRa.GeneralLedger.Objects;
using System.Collections.Generic;
using System.Xml.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract
{
    public interface IInvoiceViewModel<T> where T : InvoiceParametersBase
    {
        T Parameters { get; set; }

        List<GeneralLedgerGroupObject> GetInvoices(bool includeModifiedInvoices);

        void Transfer();

        void Complete(XDocument doc);

        void AddLog(XDocument doc);

        string GetDllLocation();
    }
}
