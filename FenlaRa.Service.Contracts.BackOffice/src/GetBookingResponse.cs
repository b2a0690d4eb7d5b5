/*
 * Response with a booking, who holds its lock, the workstation that holds it and a lock state. The
 * constructor sets only Booking, so the two lock strings start null and BookingLockEnum holds the
 * enum's zero value.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBookingResponse : RequestAndResponse.BaseResponse
    {
        public GetBookingResponse()
        {
            Booking = new BookingInformation();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public BookingInformation Booking { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string BookingLockedBy { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string BookingLockedOnWorkstation { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public ItemLockEnum BookingLockEnum { get; set; }
    }
}
