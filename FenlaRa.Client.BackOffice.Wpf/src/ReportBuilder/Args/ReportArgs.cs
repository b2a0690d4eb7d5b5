/*
 * Carries a report command's inputs: the Telerik report, the parameter and unit conversion lists,
 * and an optional ready data source whose presence HasDataSource marks.
 */
using System.Collections.Generic;
using Telerik.Reporting;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args
{
    public class ReportArgs
    {
        public Report Report { get; set; }
        public List<ReportParameterInformation> ReportParameterInformationList { get; set; }
        public List<ReportUnitConversionInformation> ReportUnitConversionList { get; set; }
        public bool HasDataSource { get; set; }
        public dynamic DataSource { get; set; }
    }
}
