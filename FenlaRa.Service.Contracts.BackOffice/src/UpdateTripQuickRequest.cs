/*
 * Session-update request carrying a QuickTripInformation for a quick trip update.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateTripQuickRequest : SessionUpdateRequest
    {
        public UpdateTripQuickRequest()
        {
            // Created up front so a fresh request has a non-null Trip.
            this.Trip = new QuickTripInformation();
            this.SessionItemType = 9;
        }

        [DataMember( IsRequired = true )]
        public QuickTripInformation Trip { get; set; }
    }
}
