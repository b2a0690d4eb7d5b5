/*
 * Work-order source enum with one member, None, equal to zero.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum WorkOrderSourceTypes
    {
        None
    }
}
