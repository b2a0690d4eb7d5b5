/*
 * Session update request carrying one booking to save, with SessionItemType set to 3 as in
 * GetBookingRequest.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveBookingRequest : SessionUpdateRequest
    {
        public SaveBookingRequest()
        {
            Booking = new BookingInformation();
            SessionItemType = 3;
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public BookingInformation Booking { get; set; }
    }
}
