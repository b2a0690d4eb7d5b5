/*
 * Work-order type enum with one member, NotSet, equal to zero.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum WorkOrderTypes
    {
        NotSet
    }
}
