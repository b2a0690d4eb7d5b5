/*
 * Gives report commands shared helpers: adding custom parameters to a Telerik report, naming the
 * command's runtime type, and checking service responses.
 */
using System;
using System.Collections.Generic;
using Telerik.Reporting;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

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

        /// <summary>
        /// GetType yields the derived command's runtime type, not BaseReportCommand.
        /// </summary>
        public Type CommandType => GetType();

        protected static bool IsGivenResponseSuccessful(BaseResponse response)
        {
            // A null response counts as failure, so callers need no separate null check.
            return response != null && response.Success;
        }
    }
}
