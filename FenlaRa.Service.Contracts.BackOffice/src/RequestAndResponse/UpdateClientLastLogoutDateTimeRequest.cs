#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Records when a client logged out. The client is identified by its MAC addresses.
    /// </summary>
    public class UpdateClientLastLogoutDateTimeRequest : BaseRequest
    {
        public UpdateClientLastLogoutDateTimeRequest()
        {
            // Defaults to the current time from DateHelper, so a request sent without setting it
            // stamps its creation time.
            LogoutDateTime = DateHelper.Now();
            // The client can report several network adapters, so the addresses travel as a list.
            MacAddressInformationList = new List<MacAddressInformation>();
        }

        /// <summary>
        ///     Gets or sets the logout date time.
        /// </summary>
        /// <value>The logout date time.</value>
        [DataMember(IsRequired = true)]
        public DateTime LogoutDateTime { get; set; }

        /// <summary>
        ///     Gets or sets the mac address information list.
        /// </summary>
        /// <value>The mac address information list.</value>
        [DataMember(IsRequired = true)]
        public List<MacAddressInformation> MacAddressInformationList { get; set; }
    }
}
