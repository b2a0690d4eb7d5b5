/*
 * Creates a held freight ticket from shipment scale data and a freight rate as soon as it is
 * constructed. The net weight is converted from the scale unit to the rate's unit and a new ticket
 * number is taken. The ticket header is then saved on a background worker. Only when the save
 * succeeds is the line item added and OnFreightRateCreated raised with the rate; failures show an
 * error unless the response asks to suppress it.
 */
using System;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Args;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class FreightTicketFromShipmentTicket : CreateTicketCaller
    {
        /// <summary>
        /// A delegate-typed property rather than an event. It is read only in the save completion
        /// callback, and the rate is passed as the value.
        /// </summary>
        public EventHandler<ValueArgs<decimal>> OnFreightRateCreated { get; set; }
        public FreightTicketFromShipmentTicket(FreightTicketData data)
            : base(data)
        {
            // The whole create-and-save flow starts here, right after the base constructor has
            // stored the data.
            Create();
        }


        private void CreateTicket()
        {

            CreateHeldFreightTicket();
            return;
        }

        /// <summary>
        /// A null result, or one that is not a SaveTicketResponse, is replaced by a populated null
        /// response, so the caller can read Success without a null check.
        /// </summary>
        private static SaveTicketResponse SaveTicket(SaveTicketRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicket(request)) as SaveTicketResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTicketResponse>();
            }
            return response;
        }



        private void CreateHeldFreightTicket()
        {


            // The scale unit must match a ConversionWeight name exactly. The rate unit is matched
            // ignoring case, so "ea" and "ld" rates parse as EA and LD.
            var fromUnitConversion =
                      (ConversionWeight)Enum.Parse(typeof(ConversionWeight), Data.UnitOfMeasure);
            var toUnitConversion =
                      (ConversionWeight)
                      Enum.Parse(typeof(ConversionWeight), Data.FreightRate.UnitOfMeasure, true);

            // Net weight is gross minus tare in the scale unit, then converted to the rate's unit;
            // for example, gross 1000 and tare 200 give 800 scale units before conversion.
            var newQuantity = UnitConverter.ConvertToUnit(Data.GrossWeight - Data.TareWeight,
                                                          fromUnitConversion, toUnitConversion);


            var newTicket = new TicketInformation
            {
                Id = Guid.NewGuid(),
                TicketStatus = TicketHeaderStatus.Hold,
                YardId = YardOptions.YardId,
                YardName = YardOptions.YardName,
                CarrierId = Data.FreightRate.CarrierId,
                CustomerId = Data.FreightRate.CarrierId,
                UserId = FenlaRaPrincipal.CurrentUserId,
                FreightCost = Data.FreightRate.Rate,
                PurchaseOrderNumber = Data.PurchaseOrderNumber,
                CurrencyId = Data.CurrencyId,
            };
            var nextNumber = Helper.GetNextNumber(NextNumberType.Ticket);
            // A next number of 0 means none was obtained; the method then stops quietly, with
            // nothing saved and no message shown.
            if (nextNumber == 0) return;
            newTicket.TicketNumber = nextNumber;


            var commodity = new CommodityData
            {
                Id = Data.FreightRate.CommodityId
            };

            var commodityList = new CommodityListInformation
            {
                Id = commodity.Id,

                PrintDescription = commodity.PrintDescription
            };

            // For "ea" or "ld" rates the extended amount is the rate alone, whatever the weight;
            // otherwise it is the converted quantity times the rate, e.g. 800 × 0.05 = 40 before
            // cash rounding.
            var lineItemtoHold = new LineItemInformation
            {
                Id = Guid.NewGuid(),
                GrossWeight = Data.GrossWeight,
                TareWeight = Data.TareWeight,
                NetWeight = Data.GrossWeight - Data.TareWeight,
                TicketItemStatus = (int)TicketItemStatus.Unknown,
                Commodity = commodityList,
                PrintDescription = commodityList.PrintDescription,
                UnitOfMeasure = Data.FreightRate.UnitOfMeasure,
                Price = Data.FreightRate.Rate,
                PriceInAssignedCurrency = Data.FreightRate.Rate,
                DateCreated = DateTime.Now,
                ScaleUnit = Data.UnitOfMeasure,
                ExtendedAmount = Data.FreightRate.UnitOfMeasure.ToLowerInvariant() == "ea" ||
                                 Data.FreightRate.UnitOfMeasure.ToLowerInvariant() == "ld"
                                     ? Helper.RoundPayment(PaymentMethod.Cash, Data.FreightRate.Rate, false)
                                    : Helper.RoundPayment(PaymentMethod.Cash, newQuantity * Data.FreightRate.Rate, false),
                ExtendedAmountInAssignedCurrency = Data.FreightRate.UnitOfMeasure.ToLowerInvariant() == "ea" ||
                                                   Data.FreightRate.UnitOfMeasure.ToLowerInvariant() == "ld"
                                                       ? Helper.RoundPayment(PaymentMethod.Cash, Data.FreightRate.Rate,
                                                                             false)
                                                       : Helper.RoundPayment(PaymentMethod.Cash,
                                                                             newQuantity * Data.FreightRate.Rate,
                                                                             false),
                Sequence = 1,
                Quantity = 1,
                CurrencyId = Data.CurrencyId
            };

            // The save runs off the UI thread, and the second lambda receives its response when it
            // completes.
            AsyncWorker.Execute(() =>
            {
                var request = new SaveTicketRequest
                {
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, newTicket.Id, this),
                    Ticket = newTicket,
                    TicketHeadId = newTicket.Id,
                    ShipmentId = Data.RelatedId
                };

                return SaveTicket(request);
            }, (response) =>
            {
                if (response.Success)
                {
                    // The line item is added only after the header save reports success, never on
                    // failure.
                    AddLineItem(newTicket, lineItemtoHold);
                    if (OnFreightRateCreated != null) OnFreightRateCreated(this, new ValueArgs<decimal> { Value = Data.FreightRate.Rate });
                }
                else if (!response.SuppressMessage)
                {


                    MessageBoxHelper.ShowError(response.FailureInformation);

                }
            });
            return;


        }

        /// <summary>
        /// Sealed, so the constructor's call always runs this ticket-creation flow.
        /// </summary>
        internal override sealed void Create()
        {
            CreateTicket();
        }
    }
}
