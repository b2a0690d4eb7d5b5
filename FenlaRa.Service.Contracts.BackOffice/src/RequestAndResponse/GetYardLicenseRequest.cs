#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Requests the licence modules for one yard. IsManualUpdate marks a licence fetch started by
    /// hand.
    /// </summary>
    public class GetYardLicenseRequest : BaseRequest
    {
        public GetYardLicenseRequest()
        {
            // This default is a fresh random id, not Guid.Empty, so it names no known yard until
            // the caller sets it.
            YardId = Guid.NewGuid();
            IsManualUpdate = false;
        }
        
        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GetYardLicenseRequest"/> is Manual License Acquisition.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsManualUpdate { get; set; }
    }
}
