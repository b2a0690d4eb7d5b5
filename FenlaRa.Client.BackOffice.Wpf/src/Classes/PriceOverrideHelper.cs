/*
 * Wraps back-office service calls for special pricing and for saving tickets around one
 * TicketHeadModel. That model must be set, through the constructor or the property, before any
 * instance method reads its PayToId, Id or items. Each private static wrapper calls
 * IBackOfficeService through ServiceHelper and swaps a null reply for
 * ServiceHelper.PopulateNullResponse. SaveTicket drives the main flow: it saves the converted
 * header with every item, then saves each item again through SaveLineItem, and then may post an
 * inventory adjustment for the items whose save succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class PriceOverrideHelper
    {
        #region Properties

        public TicketHeadModel TicketHeadModel { get; set; }

        #endregion

        #region Constructor

        public PriceOverrideHelper(){}

        public PriceOverrideHelper(TicketHeadModel ticketHeadModel): this()
        {
            TicketHeadModel = ticketHeadModel;
        }

        #endregion
        #region Service Calls

        private static GetTicketSpecialPricingResponse GetTicketSpecialPricing(GetTicketSpecialPricingRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketSpecialPricing(request)) as GetTicketSpecialPricingResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetTicketSpecialPricingResponse>();
        }

        /// <summary>
        /// The request asks for pricing for the ticket's pay-to customer and the item's commodity
        /// at the caller's net total. TicketHeadModel and the item's Commodity must therefore be
        /// set.
        /// </summary>
        public GetTicketSpecialPricingResponse GetTicketSpecialPricing(TicketItemModel ticketItemModel, decimal commodityTotalNet)
        {
            var request = new GetTicketSpecialPricingRequest
            {
                CustomerId = TicketHeadModel.PayToId,
                CommodityId = ticketItemModel.Commodity.Id,
                Net = commodityTotalNet,
            };

            return GetTicketSpecialPricing(request);
        }

        /// <summary>
        /// The lookup runs on AsyncWorker, and the callback gets the same item back so the caller
        /// knows which line the price belongs to. With a null callback the result is dropped.
        /// </summary>
        public void GetTicketSpecialPricingAsync(TicketItemModel ticketItemModel, decimal commodityTotalNet, Action<GetTicketSpecialPricingResponse, TicketItemModel> callBack)
        {
            AsyncWorker.Execute(() => GetTicketSpecialPricing(ticketItemModel, commodityTotalNet),
                                (response) =>
                                {
                                    if (callBack != null)
                                    {
                                        callBack(response, ticketItemModel);
                                    }
                                });
        }

        //This method calls the service call to save the ticket item
        private static SaveTicketItemResponse SaveTicketItem(SaveTicketItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicketItem(request)) as SaveTicketItemResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SaveTicketItemResponse>();
        }

        /// <summary>
        /// A null item still sends a request, carrying an empty LineItemInformation. Only
        /// deductions flagged IsEdited are added, every tax is added, and the log status is Edited
        /// whatever the item's state.
        /// </summary>
        public SaveTicketItemResponse SaveLineItem(TicketItemModel lineitem, CurrentSessionInformation currentSession)
        {
            var lineitemInfo = new LineItemInformation();

            if (lineitem != null)
            {
                //map the basic properties
                Mapper.Map(lineitem, lineitemInfo);

                //map commodity
                Mapper.Map(lineitem.Commodity, lineitemInfo.Commodity);

                //map deductions only those updated/changed
                foreach (var deduction in lineitem.ItemDeductions.Where(d => d.IsEdited))
                {
                    var de = new LineItemDeductionInformation();
                    Mapper.Map(deduction, de);
                    lineitemInfo.LineItemDeduction.Add(de);
                }

                foreach (var tax in lineitem.TicketItemTaxList)
                {
                    var tx = new TicketItemTaxInformation();
                    Mapper.Map(tax, tx);
                    lineitemInfo.LineItemTax.Add(tx);
                }
            }

            var request = new SaveTicketItemRequest
                {
                    TicketHeadId = TicketHeadModel.Id,
                    TicketItem = lineitemInfo,
                    TicketItemLogStatus = TicketItemLogStatus.Edited,
                    CurrentSession = currentSession
                };

            return SaveTicketItem(request);
        }

        //This method calls the service call to save the ticket
        private static SaveTicketResponse SaveTicket(SaveTicketRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicket(request)) as SaveTicketResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SaveTicketResponse>();
        }

        public SaveTicketResponse SaveTicket(CurrentSessionInformation currentSession, bool bypassInventoryUpdate = false)
        {
            // The header and every item, with all their deductions and taxes and not just edited
            // ones, go out first in one SaveTicket request.
            var ticketInfo = TicketHeadModel.ConvertToType<TicketHeadModel, TicketInformation>();
            foreach (var lineitem in TicketHeadModel.TicketItemModels)
            {
                var lineitemInfo = lineitem.ConvertToType<TicketItemModel, LineItemInformation>();
                lineitemInfo.LineItemDeduction = lineitem.ItemDeductions.ConvertListType<LineItemDeductionDataViewModel, LineItemDeductionInformation>();
                lineitemInfo.LineItemTax = lineitem.TicketItemTaxList.ConvertListType<TicketItemTaxModel, TicketItemTaxInformation>();
                ticketInfo.LineItems.Add(lineitemInfo);
            }

            var request = new SaveTicketRequest { Ticket = ticketInfo, TicketHeadId = ticketInfo.Id, CurrentSession = currentSession };

            var response = SaveTicket(request);

            // Items are saved one by one only after the header save succeeds, each with
            // TicketHeadId set to the header Id first. Only ids of items whose save reports
            // Success are collected, and failed item saves leave the returned response unchanged.
            if (response != null && response.Success)
            {
                var lineItems = new List<Guid>();

                foreach (var tticket in TicketHeadModel.TicketItemModels)
                {
                    tticket.TicketHeadId = TicketHeadModel.Id;
                    var lineResponse = SaveLineItem(tticket, currentSession);
                    if (lineResponse.Success)
                    {
                        lineItems.Add(tticket.Id);
                    }
                }

                //update inventory but only if update has been confirmed
                if (YardOptions.InventoryUpdate && ticketInfo.TicketStatus != TicketHeaderStatus.Void && !bypassInventoryUpdate)
                {
                    // This runs only when yard options enable inventory updates, the ticket isn't
                    // Void and the caller hasn't bypassed it. Closed or Approved set VoidExisting
                    // to true, and other statuses send false. The id list can be empty, and the
                    // adjustment response isn't checked.
                    var updateInventory = ticketInfo.TicketStatus == TicketHeaderStatus.Closed;

                    bool approved = ticketInfo.TicketStatus == TicketHeaderStatus.Approved;

                    bool voidExisting = approved || updateInventory;

                    UpdateInventory(lineItems, voidExisting);
                }
            }

            // The header save response is returned as is, whatever happened to the item saves or
            // the inventory update.
            return response;
        }

        private static SaveInventoryAdjustmentFromLineItemResponse SaveInventoryAdjustmentFromLineItem(
            SaveInventoryAdjustmentFromLineItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveInventoryAdjustmentFromLineItem(request)) as SaveInventoryAdjustmentFromLineItemResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentFromLineItemResponse>();
        }

        /// <summary>
        /// All collected ids go out with the void flag in a single adjustment request.
        /// </summary>
        private SaveInventoryAdjustmentFromLineItemResponse UpdateInventory(List<Guid> itemIds, bool voidExisting)
        {
            var request = new SaveInventoryAdjustmentFromLineItemRequest { TicketItemIds = itemIds, VoidExisting = voidExisting };

            return SaveInventoryAdjustmentFromLineItem(request);
        }
        #endregion
    }
}
