/*
 * Requests the help topic for a view model name and returns that topic as a string. Both strings
 * default to empty and are required on the wire.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FenlaRaHelp
{

    public class GetFenlaRaHelpTopicRequest : BaseRequest
    {
        public GetFenlaRaHelpTopicRequest()
        {
            ViewModel = string.Empty;
        }

        #region DataMemebers
        [DataMember(IsRequired = true)]
        public string ViewModel { get; set; }
        #endregion
    }

    public class GetFenlaRaHelpTopicResponse : BaseResponse
    {
        public GetFenlaRaHelpTopicResponse()
        {
            // Topic is an empty string, not null, until the service fills it.
            Topic = string.Empty;
        }

        #region DataMembers

        [DataMember(IsRequired = true)]
        public string Topic { get; set; } 
        #endregion
    }
}
