/*
 * Trip filters and mapping availability; Driver and Unavailable are each zero.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public enum DispatchTripFilter
    {
        Driver, Truck, Truck_Type, Unassigned_Trips_Only
    }

    public enum MappingAvailability
    {
        Unavailable, Rest, Local
    }
}
