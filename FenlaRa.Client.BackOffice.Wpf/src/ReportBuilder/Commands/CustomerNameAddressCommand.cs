/*
 * Builds the database file for the customer name and address report. The factory call MakeCommand
 * gives a new command holding the arguments, and Execute uses them. When a data source is present,
 * it is written to SQLite as is. Otherwise the service request carries a clone of the parameter
 * list, and the returned list gets those parameters and CSV handling before it is written to
 * SQLite. The response reports success and a database path only when GenerateDatabase succeeded.
 */
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    /// <summary>
    /// Report command for the customer name and address list, from a supplied data source or
    /// from the back-office service.
    /// </summary>
    class CustomerNameAddressCommand : BaseReportCommand, IReportCommand<GetCustomerNameAddressListReportResponse>
    {
        /// <summary>
        /// The name given to SqLiteHelper.GenerateDatabase in both branches of Execute.
        /// </summary>
        private const string NAME = "CustomerNameAddressListExtended";

        public string CommandName
        {
            get { return NAME; }
        }

        public Args.ReportArgs Args { get; set; }

        public ICommand<ReportResponse> MakeCommand(Args.ReportArgs args)
        {
            // Commands that run Execute or GetReportInformation need Args set, which the instance
            // made here has.
            return new CustomerNameAddressCommand { Args = args };
        }

        private static GetCustomerNameAddressListReportResponse CustomerNameAddressList(GetCustomerNameAddressListReportRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.CustomerNameAddressList(request)) as GetCustomerNameAddressListReportResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetCustomerNameAddressListReportResponse>();
        }

        public GetCustomerNameAddressListReportResponse GetReportInformation()
        {
            return CustomerNameAddressList(new GetCustomerNameAddressListReportRequest
            {
                Parameters = Args.ReportParameterInformationList.Clone().ToList()
            });
        }

        public ReportResponse Execute()
        {
            var response = new ReportResponse();
            if (Args.HasDataSource)
            {
                // This branch returns before any service call. A failed database step leaves the
                // response unsuccessful, with no path.
                dynamic databaseResponse = SqLiteHelper.GenerateDatabase(CommandName, Args.DataSource);
                if (databaseResponse.Success)
                {
                    response.Success = true;
                    response.DatabasePath = databaseResponse.DatabasePath;
                }
                return response;
            }

            var result = GetReportInformation();
            // Without a successful result, no database is built and the response is returned
            // unchanged.
            if (result == null || !result.Success) return response;

            // Attaching the request parameters puts them into the database along with the rows.
            result.CustomerNameAddressList.ReportParameterCollection = Args.ReportParameterInformationList;
            CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, result.CustomerNameAddressList.Collection);
            var insertResponse = SqLiteHelper.GenerateDatabase(CommandName, result);
            if (insertResponse.Success)
            {
                response.Success = true;
                response.DatabasePath = insertResponse.DatabasePath;
            }
            return response;
        }
    }
}
