/*
 * Six work order kinds, numbered from Ticket at 0 to Sell at 5.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum WorkOrderType { Ticket, Shipment, Buy, DispatchOrder, HaulingOrder, Sell }
}
