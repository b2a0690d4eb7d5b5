using System.Collections.Generic;
using Telerik.Reporting;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base
{
    /// <summary>
    /// Shared helpers for report commands.
    /// </summary>
    public class BaseReportCommand
    {
        public void AddCustomParameters(Report report, IEnumerable<KeyValuePair<string, object>> parameters)
        {
            ParameterHelper.AddCustom(report, parameters);
        }
    }
}
