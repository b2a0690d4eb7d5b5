/*
 * Four ticket view kinds, numbered from Buying at 0 to Ticket at 3.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TicketViewType { Buying, Shipping, InProgress, Ticket }
}
