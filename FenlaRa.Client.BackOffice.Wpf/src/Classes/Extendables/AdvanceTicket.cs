/*
 * Builds and saves a hold ticket for the advance items as soon as it is constructed. The
 * constructor runs Create, which draws a ticket number, saves the header on a background worker
 * and, on success, adds each advance item through the base class's AddLineItem. The item list is
 * also kept in LineItemsToBeSaved for the base class to work through.
 */
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Extendables
{
    /// <summary>
    /// Creates the receivable ticket for the advance items of a buy ticket: a ticket for the same
    /// customer, related to the originating ticket, holding the negated advance items, closed once
    /// every item is saved.
    /// </summary>
    public class AdvanceTicket : CreateTicketCaller
    {
        public AdvanceTicket(AdvanceTicketData data) : base(null, data)
        {
            // Create runs inside the constructor, so constructing an AdvanceTicket starts the
            // save, using the AdvanceData the base constructor was given.
            Create();
        }

        private static SaveTicketResponse SaveTicket(SaveTicketRequest request)
        {
            // A null reply, or one of another type, is replaced by PopulateNullResponse's
            // response, so the completion callback can read Success directly.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicket(request)) as
                   SaveTicketResponse ?? ServiceHelper.PopulateNullResponse<SaveTicketResponse>();
        }

        internal sealed override void Create()
        {
            // The ticket starts on hold with the id fixed beforehand in AdvanceData.NewTicketId,
            // and RelatedTicketHeadId links it back to the originating ticket.
            var ticket = new TicketInformation
            {
                Id = AdvanceData.NewTicketId,
                RelatedTicketHeadId = AdvanceData.OriginatingTicketId,
                TicketStatus = TicketHeaderStatus.Hold,
                YardId = YardOptions.YardId,
                YardName = YardOptions.YardName,
                CustomerId = AdvanceData.CustomerId,
                UserId = FenlaRaPrincipal.CurrentUserId,
                CurrencyId = AdvanceData.CurrencyId
            };
            var number = Helper.GetNextNumber(NextNumberType.Ticket);
            // A zero number means none could be issued, so nothing is saved.
            if (number == 0) return;
            ticket.TicketNumber = number;
            // The list is copied, so later changes to AdvanceData.Items don't alter the list the
            // base class works through.
            LineItemsToBeSaved = new List<LineItemInformation>(AdvanceData.Items);

            // The save runs on the worker; the second delegate receives its response and handles
            // the message or the line items.
            AsyncWorker.Execute(() =>
            {
                var request = new SaveTicketRequest
                {
                    Ticket = ticket,
                    TicketHeadId = ticket.Id,
                    CurrentUserId = FenlaRaPrincipal.CurrentUserId,
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, ticket.Id, this)
                };
                return SaveTicket(request);
            }, response =>
            {
                if (response.Success)
                {
                    // Items are added only after the header saved, so no line is attached to a
                    // ticket that failed to save.
                    foreach (var item in AdvanceData.Items)
                        AddLineItem(ticket, item);
                }
                else if (!response.SuppressMessage)
                {
                    // A failure the service marks as suppressed shows nothing, and in either
                    // failure case no items are added.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }
    }
}
