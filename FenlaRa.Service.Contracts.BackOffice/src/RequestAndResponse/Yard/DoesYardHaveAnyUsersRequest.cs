/*
 * Request carrying a yard Guid with no constructor, so YardId stays Guid.Empty until it is
 * assigned.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard
{
    public class DoesYardHaveAnyUsersRequest : BaseRequest
    {
        [DataMember]
        public System.Guid YardId
        {
            get;
            set;
        }
    }
}
