/*
 * Truck ordering choices. The date members have the same values as in TruckDateFilter.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TruckOrderByFilter { Truck, Next_Service_Date, Tag_Renewal_Date }
}
