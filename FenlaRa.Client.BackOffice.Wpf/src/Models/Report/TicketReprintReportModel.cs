/*
 * Loads the data for reprinting one ticket. The constructor asks the back-office service for
 * receipt data by ticket id, maps the header fields into TicketDataSource and maps each line item
 * into its own TicketReprintDataLineItem. Both targets are created before LoadData, which runs
 * synchronously. The getters then return the filled objects or, after an error box, empty ones.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class TicketReprintDataLineItem
    {
        /// <summary>
        /// Weights and amounts start at zero and the description empty, so fields the mapper leaves
        /// alone don't print as null.
        /// </summary>
        public TicketReprintDataLineItem()
        {
            GrossWeight = 0m;
            TareWeight = 0m;
            Price = 0m;
            ExtendedAmount = 0m;
            PrintDescription = string.Empty;
        }
        public decimal ExtendedAmount { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal Price { get; set; }
        public string PrintDescription { get; set; }
        public decimal TareWeight { get; set; }
    }
    public class TicketReprintReportModel : ViewModel
    {
        public TicketReprintReportModel(Guid ticketId)
        {
            TicketDataSource = new TicketReprintDataViewModel();
            TicketLineItemDataSource = new List<TicketReprintDataLineItem>();
            LoadData(ticketId);
        }
        public List<TicketReprintDataLineItem> TicketLineItemDataSource { get; set; }
        public TicketReprintDataViewModel TicketDataSource { get; set; }
        public Guid TicketId { get; set; }
        public TicketReprintDataViewModel GetTicketHeaderData()
        {
            return TicketDataSource;
        }
        public List<TicketReprintDataLineItem> GetTicketLineItemData()
        {
            return TicketLineItemDataSource;
        }
        private static GetReceiptDataResponse GetReceiptData(GetReceiptDataRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>
                (service => service.GetReceiptData(request)) as GetReceiptDataResponse;
            // A null result is replaced by PopulateNullResponse, so LoadData can read Success
            // directly.
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetReceiptDataResponse>();
            }
            return response;
        }
        private void LoadData(Guid ticketId)
        {
            GetReceiptDataResponse response = GetReceiptData(new GetReceiptDataRequest { TicketId = ticketId });
            if (response.Success)
            {
                // All receipt entries map onto the same TicketDataSource, so with several entries
                // the header ends up with the last entry's mapped values. Line items from every
                // entry pile up in one list.
                foreach (ReceiptReprintInformation receiptInfoDataSource in response.ReceiptReprintDataList)
                
                {
                    Mapper.Map(receiptInfoDataSource, TicketDataSource);

                    foreach (var item in receiptInfoDataSource.LineItems)
                    {
                        var lItem = new TicketReprintDataLineItem();
                        Mapper.Map(item, lItem);
                        TicketLineItemDataSource.Add(lItem);
                    }
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }
    }
}
