/*
 * One Visit overload per view model type lets a single visitor check line items, ticket heads and
 * customers.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Abstract
{
    public interface IGovernmentReportValidationVisitor
    {
        void Visit(LineItemDataViewModel ticketItem);
        void Visit(TicketDataViewModel ticketHead);
        void Visit(CustomerEditViewModel ticketHead);
    }
}
