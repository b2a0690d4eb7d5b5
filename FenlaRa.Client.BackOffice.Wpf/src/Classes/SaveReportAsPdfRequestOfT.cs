/*
 * Adds the callback and the argument it receives after a successful export.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class SaveReportAsPdfRequest<T> : SaveReportAsPdfRequest
    {
        public Action<T> OnComplete { get; set; }
        public T OnCompleteParameter { get; set; }
    }
}
