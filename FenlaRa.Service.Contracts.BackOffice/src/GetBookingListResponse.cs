/*
 * Returns bookings as a list of BookingInformation that starts empty, so a new response holds no
 * bookings rather than null.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBookingListResponse : RequestAndResponse.BaseResponse
    {
        public GetBookingListResponse()
        {
            Bookings = new List<BookingInformation>();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<BookingInformation> Bookings { get; set; }
    }
}
