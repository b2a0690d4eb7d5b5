/*
 * Work-order status enum whose single member reuses WorkOrderStatus.Scheduled's value.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum WorkOrderStatusType
    {
        Scheduled = WorkOrderStatus.Scheduled
    }
}
