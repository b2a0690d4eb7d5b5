/*
 * Response built on SessionUpdateResponse closed over PackInformation, with its own Pack property
 * created empty in the constructor.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPackBySearchStringResponse : SessionUpdateResponse<PackInformation>
    {
        public GetPackBySearchStringResponse()
        {
            Pack = new PackInformation();
        }

        [DataMember(IsRequired = true)]
        public PackInformation Pack { get; set; }
    }
}
