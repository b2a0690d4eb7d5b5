namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum WorkOrderStatusType
    {
        Scheduled = (int)WorkOrderStatus.Scheduled
    }
}
