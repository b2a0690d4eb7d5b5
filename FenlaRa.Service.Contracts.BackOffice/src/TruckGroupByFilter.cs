/*
 * Truck grouping choices. There is no None member, so an unset value is Truck_Type.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TruckGroupByFilter { Truck_Type, Fuel_Type, Status }
}
