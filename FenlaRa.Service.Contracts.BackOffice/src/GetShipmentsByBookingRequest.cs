/*
 * Request contract carrying one required booking id, which the constructor starts at Guid.Empty,
 * for the shipments-by-booking call.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentsByBookingRequest : BaseRequest
    {
        public GetShipmentsByBookingRequest()
        {
            BookingId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid BookingId { get; set; }
    }
}
