/*
 * Builds a held freight ticket from originator ticket data as soon as the object is constructed.
 * The constructor calls Create, which runs CreateHeldFreightTicket through CreateTicket. That
 * method first checks the freight rate's unit, the rate's commodity and the ticket's weight unit,
 * then builds a Hold ticket linked to the related ticket and reserves a ticket number. It saves
 * the ticket through AsyncWorker. On success it prices a single line item from the freight rate
 * and hands the ticket and line item to AddLineItem; on failure it shows the failure information
 * unless the response suppresses messages.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary> This class is used to override everything to create a freight ticket based on the information in an originator ticket </summary>
    public class FreightTicketFromOriginatorTicket : CreateTicketCaller
    {
        /// <summary>
        /// The base constructor sets Data before this body runs, so Create can read it.
        /// Constructing the object starts the whole validate, number and save sequence.
        /// </summary>
        public FreightTicketFromOriginatorTicket(FreightTicketData data) : base(data)
        {
            Create();
        }

        /// <summary>
        /// Only forwards to CreateHeldFreightTicket; Create reaches the work through this method.
        /// </summary>
        private void CreateTicket()
        {
            CreateHeldFreightTicket();
        }

        private static SaveTicketResponse SaveTicket(SaveTicketRequest request)
        {
            // If the service result is null or not a SaveTicketResponse, PopulateNullResponse
            // supplies one, so the callback can read Success without a null check.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicket(request)) as
                   SaveTicketResponse ?? ServiceHelper.PopulateNullResponse<SaveTicketResponse>();
        }

        private void CreateHeldFreightTicket()
        {
            // These checks come before a ticket number is taken, so a bad rate or unit never uses
            // up a number.
            if (string.IsNullOrEmpty(Data.FreightRate.UnitOfMeasure))
            {
                StatusMessageHelper.Show("Freight Rate U/M is empty");
                return;
            }
            // Guid.Empty here means the freight rate has no commodity to put on the line item.
            if (Data.FreightRate.CommodityId==Guid.Empty)
            {
                StatusMessageHelper.Show("Freight Rate commodity is empty");
                return;
            }
            ConversionWeight dataConversionWeight;
            // The ticket's unit must name a ConversionWeight member. The parsed value is captured
            // by the save callback and used as the source unit when converting the net weight.
            if (!Enum.TryParse(Data.UnitOfMeasure, out dataConversionWeight))
            {
                StatusMessageHelper.Show("Ticket U/M is not a weight unit");
                return;
            }

            // The ticket is created in Hold status and linked to the originator through
            // RelatedTicketHeadId. Its yard and currency come from YardOptions.
            var ticket = new TicketInformation
                         {
                             Id = Guid.NewGuid(),
                             RelatedTicketHeadId = Data.RelatedId,
                             TicketStatus = TicketHeaderStatus.Hold,
                             YardId = YardOptions.YardId,
                             YardName = YardOptions.YardName,
                             CarrierId = Data.FreightRate.CarrierId,
                             CustomerId = Data.FreightRate.CarrierId,
                             UserId = FenlaRaPrincipal.CurrentUserId,
                             PurchaseOrderNumber = Data.PurchaseOrderNumber,
                             JobNumber = Data.JobNumber,
                             BolNumber = Data.BolNumber,
                             CustomerReferanceNumber = Data.CustomerReferenceNumber,
                             PrintPrices = Data.PrintPrices,
                             CurrencyId = YardOptions.CurrencyId
                         };

            // A result of zero means no ticket number was obtained, and the method stops without
            // saving or showing a message.
            var number = Helper.GetNextNumber(NextNumberType.Ticket);
            if (number == 0) return;
            ticket.TicketNumber = number;

            // The first delegate builds the request and returns the save response, and the second
            // delegate receives that response. Both use the same ticket instance.
            AsyncWorker.Execute(() =>
                                {
                                    // The session passed to the service comes from ProcessSession,
                                    // using the new ticket's Id.
                                    var request = new SaveTicketRequest
                                                  {
                                                      Ticket = ticket,
                                                      TicketHeadId = ticket.Id,
                                                      CurrentUserId = FenlaRaPrincipal.CurrentUserId,
                                                      CurrentSession = Helpers.SessionHelper.ProcessSession(CurrentSession, ticket.Id, this)
                                                  };
                                    return SaveTicket(request);
                                }, response =>
                                   {
                                       if (response.Success)
                                       {
                                           // Only the rate's CommodityId is set here. The line
                                           // item's commodity and print description are built from
                                           // this object.
                                           var data = new CommodityData { Id = Data.FreightRate.CommodityId };
                                           var commodity = new CommodityListInformation { Id = data.Id, PrintDescription = data.PrintDescription };

                                           // Enum.Parse throws on an unknown unit name. The data's
                                           // own unit was parsed above; the rate's unit was
                                           // checked only for empty.
                                           var sourceConversionWeight = dataConversionWeight;
                                           var targetConversionWeight = (ConversionWeight)Enum.Parse(typeof(ConversionWeight),
                                                                                                     Data.FreightRate.UnitOfMeasure);
                                           // Net weight is gross minus tare, converted from the
                                           // ticket's unit into the rate's unit. For example, a
                                           // gross of 5000 and a tare of 3000 gives 2000 in the
                                           // ticket's unit, which is then expressed in the rate's
                                           // unit.
                                           var quantity = UnitConverter.ConvertToUnit(Data.GrossWeight - Data.TareWeight, sourceConversionWeight,
                                                                                      targetConversionWeight);
                                           // For "ea" or "ld", compared without regard to case,
                                           // the amount is the flat rate. For example, a rate of
                                           // 150 gives 150 whatever the weight. Any other unit
                                           // multiplies: a quantity of 10 at a rate of 20 gives
                                           // 200. The result is rounded with the Cash payment
                                           // method either way.
                                           var be = Data.FreightRate.UnitOfMeasure.ToLowerInvariant() == "ea" ||
                                                    Data.FreightRate.UnitOfMeasure.ToLowerInvariant() == "ld"
                                                        ? Helper.RoundPayment(PaymentMethod.Cash, Data.FreightRate.Rate)
                                               : Helper.RoundPayment(PaymentMethod.Cash, quantity * Data.FreightRate.Rate);

                                           // The line item records the raw weights. Quantity is
                                           // fixed at 1, and both extended amounts get the same
                                           // rounded value.
                                           var lineItem = new LineItemInformation
                                                          {
                                                              Id = Guid.NewGuid(),
                                                              GrossWeight = Data.GrossWeight,
                                                              TareWeight = Data.TareWeight,
                                                              NetWeight = Data.GrossWeight - Data.TareWeight,

                                                              TicketItemStatus = (int)TicketItemStatus.WeighComplete,
                                                              Commodity = commodity,
                                                              PrintDescription = commodity.PrintDescription,
                                                              UnitOfMeasure = Data.FreightRate.UnitOfMeasure,
                                                              Price = Data.FreightRate.Rate,
                                                              DateCreated = DateTime.Now,
                                                              ExtendedAmount = be,
                                                              ExtendedAmountInAssignedCurrency = be,
                                                              Sequence = 1,
                                                              Quantity = 1,
                                                              CurrencyId = YardOptions.CurrencyId
                                                          };

                                           // The ticket is already saved at this point. The line
                                           // item is only passed to AddLineItem and is not added
                                           // to ticket.LineItems here.
                                           AddLineItem(ticket, lineItem);

                                       }
                                       else if (!response.SuppressMessage)
                                       {
                                           // The error box shows the service's FailureInformation.
                                           // No line item is created.
                                           MessageBoxHelper.ShowError(response.FailureInformation);
                                       }
                                   });
        }

        /// <summary> This method creates the Freight Ticket </summary>
        internal sealed override void Create()
        {
            // Sealed, so subclasses cannot change what construction triggers.
            CreateTicket();
        }
    }
}
