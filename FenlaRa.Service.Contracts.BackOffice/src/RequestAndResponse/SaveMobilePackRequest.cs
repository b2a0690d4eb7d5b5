using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to save information for a <see cref="PackInformation"/>
    /// </summary>
    public class SaveMobilePackRequest : BaseRequest
    {
        /// <summary>
        /// Contains information for Pack
        /// </summary>
        public SaveMobilePackRequest()
        {
            // Created up front so the required Pack member is never null on a fresh request.
            Pack = new PackInformation();
        }

        /// <summary>
        /// Pack data
        /// </summary>
        [DataMember(IsRequired = true)]
        public PackInformation Pack { get; set; }
    }
}
