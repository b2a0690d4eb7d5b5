/*
 * Yard and currency ids, a start and end date, and an IsByInvoiceDate flag.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract
{
    public interface IInvoiceParameters
    {
        Guid YardId { get; set; }
        Guid CurrencyId { get; set;}
        Boolean IsByInvoiceDate { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
    }
}
