/*
 * Four transaction kinds, from Ticket_Payments at 0 to Drawer_Over_or_Short at 3.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TransactionType { Ticket_Payments, Voided_Payments, Add_or_Remove_Cash, Drawer_Over_or_Short }
}
