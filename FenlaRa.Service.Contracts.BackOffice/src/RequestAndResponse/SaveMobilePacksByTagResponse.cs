using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Mobile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="ISaveMobilePacksByTagRequestHandler"/> 
    /// to a "SaveMobilePacksByTag" request.
    /// </summary>
    public class SaveMobilePacksByTagResponse : BaseResponse
    {
        public SaveMobilePacksByTagResponse()
        {
            // Holds one entry per scanned pack so each row can show its own status; empty rather
            // than null.
            PackResponses = new List<MobilePacksByTagInformation>();
        }

        /// <summary>
        /// Collection of responses to display statuses on rows
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<MobilePacksByTagInformation> PackResponses { get; set; }
    }
}
