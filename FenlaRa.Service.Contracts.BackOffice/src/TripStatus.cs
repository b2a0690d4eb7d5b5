/*
 * Trip states with explicit values from 0 to 14, so each stored number keeps its meaning even if
 * members are reordered.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TripStatus
    {
        Planned = 0,
        Started = 1,
        Completed = 2,
        Cancelled = 3,
        Rescheduled = 4,
        Deployed = 5,
        Merged = 6,
        Draft = 7,
        NotAccepted = 8,
        Open = 9,
        WorkOrdersIssued = 10,
        Emergency = 11,
        Pending = 12,
        InProgress = 13,
        Scheduled = 14
    }
}
