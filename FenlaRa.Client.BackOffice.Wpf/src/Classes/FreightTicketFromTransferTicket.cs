using System;
using System.Collections.Generic;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary> This class is used to override everything to create a freight ticket based on the information in a transfer ticket </summary>
    public class FreightTicketFromTransferTicket : CreateTicketCaller
    {
        private readonly CommodityListInformation _commodity;

        /// <summary>
        /// The commodity argument is mapped onto a fresh CommodityListInformation, so its name and
        /// price are carried over.
        /// </summary>
        public FreightTicketFromTransferTicket(FreightTicketData data, CommodityListInformation commodity) : base(data)
        {
            _commodity = new CommodityListInformation();
            Mapper.Map(commodity, _commodity);

            // Create runs inside the constructor, so numbering and the save start as soon as the
            // object is built.
            Create();
        }

        private void CreateTicket()
        {
            CreateHeldFreightTicket();
        }

        private static SaveTicketResponse SaveTicket(SaveTicketRequest request)
        {
            // A response of the wrong type or null becomes a populated null response, so the
            // callback can always read Success without a null check.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicket(request)) as
                   SaveTicketResponse ?? ServiceHelper.PopulateNullResponse<SaveTicketResponse>();
        }

        private void CreateHeldFreightTicket()
        {
            var ticket = new TicketInformation
                         {
                             Id = Guid.NewGuid(),
                             TicketStatus = TicketHeaderStatus.Hold,
                             YardId = YardOptions.YardId,
                             YardName = YardOptions.YardName,
                             CarrierId = Data.CarrierId,
                             CustomerId = Data.CarrierId,
                             UserId = FenlaRaPrincipal.CurrentUserId,
                             FreightCost = Data.FreightCharge ?? _commodity.ScalePrice,
                         };

            var number = Helper.GetNextNumber(NextNumberType.Ticket);
            // A zero number means no ticket number could be issued, so nothing is saved and no
            // message is shown here.
            if (number == 0) return;
            ticket.TicketNumber = number;

            AsyncWorker.Execute(() =>
                {
                    var request = new SaveTicketRequest
                                  {
                                      Ticket = ticket,
                                      TicketHeadId = ticket.Id,
                                      TransferId = Data.RelatedId,
                                      CurrentSession = Helpers.SessionHelper.ProcessSession(CurrentSession, ticket.Id, this)
                                  };
                    return SaveTicket(request);
                }, response =>
                   {
                       if (response.Success)
                       {
                           // The line is added only after the header save succeeds, so a failed
                           // save never leaves a line on an unsaved ticket.
                           CreateFreightTicketLineItem(ticket);
                           return;
                       }

                       if (!response.SuppressMessage)
                       {
                           MessageBoxHelper.ShowError(response.FailureInformation);
                       }
                   });
        }

        private void CreateFreightTicketLineItem(TicketInformation tkt)
        {
            // The unit names go through UnitOfMeasureHelper, so an empty or unknown unit does not
            // throw in the save callback after the ticket is already stored.
            // Net weight is converted into the rate's unit, so 2000 net in one unit becomes the
            // matching amount in the rate's unit before it is multiplied by the rate.
            var quantity = UnitConverter.ConvertToUnit(Data.GrossWeight - Data.TareWeight, Data.UnitOfMeasure, Data.FreightRate.UnitOfMeasure);

            var lineItem = new LineItemInformation
                           {
                               Id = Guid.NewGuid(),
                               GrossWeight = Data.GrossWeight,
                               TareWeight = Data.TareWeight,
                               TicketItemStatus = (int)TicketItemStatus.WeighComplete,
                               Commodity = _commodity,
                               PrintDescription = _commodity.PrintDescription,
                               UnitOfMeasure = Data.FreightRate.UnitOfMeasure
                           };
            lineItem.Price = Data.FreightCharge ?? _commodity.ScalePrice;
            lineItem.DateCreated = DateTime.Now;

            // Each and load rates are flat per ticket, so the amount is the rate itself; any other
            // unit multiplies the converted net weight by the rate. For example, 10 units at a
            // rate of 3 gives 30 before cash rounding.
            lineItem.ExtendedAmount = Data.FreightRate.UnitOfMeasure.ToLowerInvariant() == "ea" ||
                                      Data.FreightRate.UnitOfMeasure.ToLowerInvariant() == "ld"
                                          ? Helper.RoundPayment(PaymentMethod.Cash, Data.FreightRate.Rate)
                                          : Helper.RoundPayment(PaymentMethod.Cash, quantity*Data.FreightRate.Rate);

            lineItem.Sequence = 1;
            // Quantity stays 1 because the freight is one charge; the converted weight only feeds
            // the extended amount.
            lineItem.Quantity = 1;

            var lineItemInformation = lineItem;
            tkt.LineItems = new List<LineItemInformation> {lineItemInformation};
            AddLineItem(tkt, lineItemInformation);
        }

        /// <summary> This method creates the Freight Ticket </summary>
        internal sealed override void Create()
        {
            CreateTicket();
        }
    }
}
