/*
 * Four usage number kinds, from Contract at 0 to WorkOrder at 3.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum UsageNumberType { Contract, Pack, Shipment, WorkOrder }
}
