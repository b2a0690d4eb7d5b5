/*
 * Decides ticket equality from twelve identifying fields: the ticket's own Id plus its customer,
 * pay-to, trailer, vehicle and transport IDs. Two nulls are equal and a single null is not. A
 * difference in any one of these IDs makes two tickets unequal.
 */
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice
{
    public class TicketDataComparer : IEqualityComparer<TicketDataViewModel>
    {
        /// <summary>
        /// Names, weights, notes and every other field are left out, so two tickets that differ
        /// only there count as equal.
        /// </summary>
        public bool Equals(TicketDataViewModel x, TicketDataViewModel y)
        {
            if (x == null && y == null)
                return true;
            else if (x == null || y == null)
                return false;
            else if (x.Id == y.Id &&
                x.CustomerId == y.CustomerId &&
                x.PayToId == y.PayToId &&
                x.TrailerBodyId == y.TrailerBodyId &&
                x.TrailerId == y.TrailerId &&
                x.TrailerMakeId == y.TrailerMakeId &&
                x.TrailerModelId == y.TrailerModelId &&
                x.TransportUdlvId == y.TransportUdlvId &&
                x.VehicleBodyId == y.VehicleBodyId &&
                x.VehicleColorId == y.VehicleColorId &&
                x.VehicleMakeId == y.VehicleMakeId &&
                x.VehicleModelId == y.VehicleModelId)
                return true;
            else
                return false;
        }

        /// <summary>
        /// XORs the hashes of exactly the fields Equals compares, so tickets that Equals accepts
        /// always share a hash. A TransportUdlvId without a value contributes 0, and a null ticket
        /// also returns 0.
        /// </summary>
        public int GetHashCode(TicketDataViewModel obj)
        {
            if (obj == null)
                return 0;
            else
                return obj.Id.GetHashCode() ^
                    obj.CustomerId.GetHashCode() ^
                    obj.PayToId.GetHashCode() ^
                    obj.TrailerBodyId.GetHashCode() ^
                    obj.TrailerId.GetHashCode() ^
                    obj.TrailerMakeId.GetHashCode() ^
                    obj.TrailerModelId.GetHashCode() ^
                    obj.TransportUdlvId.GetHashCode() ^
                    obj.VehicleBodyId.GetHashCode() ^
                    obj.VehicleColorId.GetHashCode() ^
                    obj.VehicleMakeId.GetHashCode() ^
                    obj.VehicleModelId.GetHashCode();
        }
    }
}
