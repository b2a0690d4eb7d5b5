namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum WorkOrderPriorityTypes
    {
        None = (int)PriorityType.Unknown
    }
}
