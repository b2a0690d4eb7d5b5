/*
 * Request message with no members of its own; everything it carries comes from BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UpdateErrorLogRequest : BaseRequest
    {
        public UpdateErrorLogRequest()
            : base()
        {
        }
    }
}
