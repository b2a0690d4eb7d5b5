/*
 * Gives a report its data by running the command that ReportCommandParser returns for
 * ReportTypeName. Both setup paths build ReportArgs, look up that command and execute it. On a
 * successful response they register a timestamp-named ODBC connection string to the SQLite file
 * the command produced, then retarget the report's data sources to it. The public generic path
 * passes a caller-supplied object as data, while the private path passes the filter list built by
 * SetupParameters; either sets _isExtendedReport once a command is found, whether or not it
 * succeeded.
 */
using System;
using System.Threading;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Reporting;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using Telerik.Reporting;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public partial class ReportGenerator
    {
        /// <summary>
        /// Returns true as soon as a command exists, even when its response is null or
        /// unsuccessful; returns false when no command matches or when any step throws, since the
        /// empty catch swallows the exception.
        /// </summary>
        public bool SetupDataSource<T>(T dataSource)
        {
            try
            {
                // Runs before Report is read into the args below.
                SetReportDefinition();

                var reportArgs = new ReportArgs()
                {
                    Report = Report,
                    HasDataSource = true,
                    DataSource = dataSource
                };
                // Null for a report type with no command, which leads to the false result.
                ICommand<ReportResponse> command = ReportCommandParser.GetByName(ReportTypeName, reportArgs);

                if (command != null)
                {
                    ReportResponse reportResponse = command.Execute();
                    if (reportResponse != null && reportResponse.Success)
                        ConnectReport(reportResponse.DatabasePath);
                    _isExtendedReport = true;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Registers an ODBC connection string for the SQLite database a report command built and
        /// points the report's data sources at it.
        /// </summary>
        private void ConnectReport(string databasePath)
        {
            // The suffix uses format yyyyMMdd_hhmmss, where hh is the 12-hour clock, so a call at
            // 3:04:05 PM ends in _030405.
            string connStr = string.Format("FenlaRa.SqLite.ConnectionString_{0}",
                DateTime.Now.ToString("yyyyMMdd_hhmmss"));
            ConnectionStringHelper.AddConnectionString(connStr,
                string.Format("DSN=SQLite3 Datasource; Database={0}", databasePath),
                "System.Data.Odbc");

            ConnectionStringPassed = ReportHelper.CheckConnectionString(connStr);

            if (!ConnectionStringPassed)
            {
                // If the first check fails, the calling thread blocks for five seconds and checks
                // once more; ConnectionStringPassed keeps the second result.
                Thread.Sleep(5000);
                ConnectionStringPassed = ReportHelper.CheckConnectionString(connStr);
            }
            // Runs whether or not either check passed.
            ReportHelper.ConvertTelerikReportDataSources(connStr, Report);
        }

        /// <summary>
        /// Fills the parameters and has the report type's command build the report's data; the
        /// report then reads it through the SQLite connection the command made. A type with no
        /// command gets no data source.
        /// </summary>
        private DataSourceResult SetupDataSource()
        {
            SetupParameters();
            // Unlike the generic overload, this passes the filter list filled by SetupParameters
            // and no DataSource.
            var command = ReportCommandParser.GetByName(ReportTypeName, new ReportArgs { Report = Report, ReportParameterInformationList = _filterList });
            if (command == null)
                return new DataSourceResult();
            var reportResponse = command.Execute();
            if (reportResponse != null && reportResponse.Success)
                ConnectReport(reportResponse.DatabasePath);
            _isExtendedReport = true;
            // Success mirrors the command response; DataSource is left null on this path.
            return new DataSourceResult { Success = reportResponse != null && reportResponse.Success };
        }

        private class DataSourceResult
        {
            public bool Success { get; set; }
            public ObjectDataSource DataSource { get; set; }
        }

        //reseting the ReportDefinition to the initial state
        private void ResetReportDefinition(string typename)
        {
            // Loads the stored definition for typename, makes it current, then reapplies it so the
            // report matches it again.
            ReportQuickInformation reportQuickInformation = Helper.LoadInternalReport(typename);
            ReportDefinition = reportQuickInformation.Definition;

            SetReportDefinition();
        }
    }
}
