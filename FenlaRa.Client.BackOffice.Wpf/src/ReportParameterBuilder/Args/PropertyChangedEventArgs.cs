/*
 * Carries which report parameter control changed and its new value, boxed as object, to handlers.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args
{
    public class PropertyChangedEventArgs : EventArgs
    {
        public ReportParameterControlTypes Type { get; set; }
        public object Value { get; set; }
    }
}
