/*
 * Truck date filter choices. None is 0, so an unset value is None.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TruckDateFilter { None, Next_Service_Date, Tag_Renewal_Date }
}
