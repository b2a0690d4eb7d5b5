/*
 * Request carrying a single required yard Guid.
 */
#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class UpdateYardLicenseDataRequest : BaseRequest
    {
        public UpdateYardLicenseDataRequest()
        {
            // This is the same value an unassigned Guid would hold.
            YardId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
