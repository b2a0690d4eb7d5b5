/*
 * Builds the purchases-by-inventory-item report as a SQLite database from one back-office service
 * call, with no paging. Execute calls GetReportInformation, which sends the report parameters from
 * Args to the service through a static helper. On a successful response it attaches the
 * parameters, lets CsvHelper process them, generates the database and copies its path into the
 * result. Args must be set, as MakeCommand does, before Execute.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Base;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Response;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Commands
{
    class PurchasesByInventoryItemCommand : BaseReportCommand, IReportCommand<PurchasesByInventoryItemResponse>
    {
        #region Constants
        private const string NAME = "PurchasesByInventoryItem";
        #endregion

        #region API CALL

        private static PurchasesByInventoryItemResponse PurchasesByInventoryItem(PurchasesByInventoryItemRequest request)
        {
            // The as cast yields null for a null or differently typed reply, which is then
            // replaced by the helper's null response.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.PurchasesByInventoryItem(request)) as PurchasesByInventoryItemResponse;
            if (result == null)
            {
                result = ServiceHelper.PopulateNullResponse<PurchasesByInventoryItemResponse>();
            }
            return result;
        }

        #endregion

        #region Implementation of ICommand

        public PurchasesByInventoryItemResponse GetReportInformation()
        {
            // Passes the parameter list itself, not a copy, since only one request is made.
            return PurchasesByInventoryItem(new PurchasesByInventoryItemRequest { Parameters = Args.ReportParameterInformationList });
        }

        public ReportResponse Execute()
        {
            var result = new ReportResponse();

            var getFirstDataSet = GetReportInformation();

            // When the response is null or unsuccessful, the result is returned as constructed.
            if (getFirstDataSet != null && getFirstDataSet.Success)
            {
                getFirstDataSet.PurchasesByInventoryItem.ReportParameterCollection = Args.ReportParameterInformationList;
                CsvHelper.HandleParameterIfExists(Args.ReportParameterInformationList, getFirstDataSet.PurchasesByInventoryItem.Collection);
                var sqLiteResponse = SqLiteHelper.GenerateDatabase(CommandName, getFirstDataSet);
                if (sqLiteResponse.Success)
                {
                    result.Success = true;
                    result.DatabasePath = sqLiteResponse.DatabasePath;
                }
            }

            return result;
        }

        public string CommandName
        {
            get { return NAME; }
        }

        public Type CommandType
        {
            // Throws on every read, so callers must not query it.
            get { throw new NotImplementedException(); }
        }

        public ReportArgs Args { get; set; }

        /// <summary>
        /// Returns a fresh command bound to args; this instance is left unchanged.
        /// </summary>
        public ICommand<ReportResponse> MakeCommand(ReportArgs args)
        {
            return new PurchasesByInventoryItemCommand
            {
                Args = args
            };
        }

        #endregion
    }
}
