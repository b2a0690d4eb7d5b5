/*
 * Response message with no members of its own; everything it carries comes from BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UpdateErrorLogResponse : BaseResponse
    {
        public UpdateErrorLogResponse()
            : base()
        {
        }
    }
}
