using System;
using System.Threading;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Reporting;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Exceptions;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using Telerik.Reporting;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public partial class ReportGenerator
    {
        private ObjectDataSource _dataSource = new ObjectDataSource();

        /// <summary>
        /// Returns true whenever a command is found for the report type, even if the command fails
        /// or the connection check never passes; false only when no command matches or an exception
        /// is thrown.
        /// </summary>
        public bool SetupDataSource<T>(T dataSource)
        {
            try
            {
                SetReportDefinition();

                var reportArgs = new ReportArgs()
                {
                    Report = Report,
                    HasDataSource = true,
                    DataSource = dataSource
                };
                ICommand<ReportResponse> command = ReportCommandParser.GetByName(ReportTypeName, reportArgs);

                if (command != null)
                {
                    ReportResponse reportResponse = command.Execute();
                    if (reportResponse != null && reportResponse.Success)
                    {
                        // The name carries a timestamp to the second on a 12-hour clock, so two
                        // calls in the same second, or twelve hours apart at the same clock time,
                        // produce the same name.
                        string connStr = string.Format("FenlaRa.SqLite.ConnectionString_{0}",
                            DateTime.Now.ToString("yyyyMMdd_hhmmss"));
                        ConnectionStringHelper.AddConnectionString(connStr,
                            string.Format("DSN=SQLite3 Datasource; Database={0}", reportResponse.DatabasePath),
                            "System.Data.Odbc");

                        ConnectionStringPassed = ReportHelper.CheckConnectionString(connStr);

                        // One retry after a five-second wait, blocking the calling thread; the
                        // result is recorded, but the data sources are rebound either way.
                        if (!ConnectionStringPassed)
                        {
                            Thread.Sleep(5000);
                            ConnectionStringPassed = ReportHelper.CheckConnectionString(connStr);
                        }
                        // Runs after the connection is registered so the report's data sources can
                        // refer to it by name.
                        ReportHelper.ConvertTelerikReportDataSources(connStr, Report);
                    }
                    // Marked as extended even when the response is null or unsuccessful.
                    _isExtendedReport = true;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        //reseting the ReportDefinition to the initial state
        private void ResetReportDefinition(string typename)
        {
            // Reloads the stored definition so changes made to the current one are discarded
            // before it is applied again.
            ReportQuickInformation reportQuickInformation = Helper.LoadInternalReport(typename);
            ReportDefinition = reportQuickInformation.Definition;

            SetReportDefinition();
        }
    }
}
