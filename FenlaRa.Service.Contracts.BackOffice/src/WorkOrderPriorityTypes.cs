/*
 * Work-order priority enum whose single member reuses PriorityType.Unknown's value.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum WorkOrderPriorityTypes
    {
        None = PriorityType.Unknown
    }
}
