/*
 * Builds the aged payables report. Execute asks the back-office service for aged payable data
 * using the parameters from Args, attaches those parameters to the returned collection and runs
 * the CSV parameter handling on it. It then hands the whole response to
 * SqLiteHelper.GenerateDatabase under CommandName. Success and DatabasePath are set only when both
 * the service call and the database generation report success. Args must be set, as MakeCommand
 * does, before GetReportInformation or Execute runs, because both read it directly.
 */
using System;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    public class AgedPayablesCommand:BaseReportCommand, IReportCommand<GetAgedPayablesReportResponse>
    {
        public string CommandName
        {
            get
            {
                return NAME;
            }
        }
        public Type CommandType
        {
            get
            {
                return typeof(AgedPayablesCommand);
            }
        }
        public Args.ReportArgs Args { get; set; }
        /// <summary>
        /// Returns a new command that carries args instead of changing this instance's Args, so one
        /// instance can produce a command for each run.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(Args.ReportArgs args)
        {
            return new AgedPayablesCommand { Args = args};
        }

        private const string NAME = "AgedPayablesbyDateExtended";

        private static GetAgedPayablesReportResponse AgedPayables(GetAgedPayablesReportRequest request)
        {
            var result =  new ServiceHelper().Call<IBackOfficeService>(service => service.AgedPayables(request)) as GetAgedPayablesReportResponse;
            // The as cast yields null when the call returns null or an object of another type, and
            // either case falls back to ServiceHelper.PopulateNullResponse.
            return result ?? ServiceHelper.PopulateNullResponse<GetAgedPayablesReportResponse>();
        }

        public GetAgedPayablesReportResponse GetReportInformation()
        {
            var request = new GetAgedPayablesReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList(),
            };

            var response = AgedPayables(request);
            return response;
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            var agedPayablesResponse = GetReportInformation();
            // If the response is missing or unsuccessful, Execute returns the freshly created
            // ReportResponse without setting Success or DatabasePath.
            if (agedPayablesResponse != null && (agedPayablesResponse.Success))
            {
                var result = agedPayablesResponse;

                result.AgedPayables.ReportParameterCollection = Args.ReportParameterInformationList;

                CsvHelper.HandleParameterIfExists<AgedPayableReportInformation>(Args.ReportParameterInformationList, result.AgedPayables.Collection);

                var insertResponse = SqLiteHelper.GenerateDatabase(CommandName, result);


                if (insertResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = insertResponse.DatabasePath;
                }
            }
            return response;
        }
    }
}
