/*
 * Request contract carrying one LocationInformation object.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveLocationRequest : BaseRequest
    {
        public SaveLocationRequest()
        {
            // The object is created here, so Location is non-null for a request built in code.
            Location = new LocationInformation();
        }

        [DataMember(IsRequired = true)]
        public LocationInformation Location { get; set; }
    }
}
