using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to save information for a <see cref="PackListInformation"/>
    /// </summary>
    public class SaveMobilePackListRequest : SavePackListRequest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SaveMobilePackListRequest()
        {
            // Mobile saves skip session validation and are flagged as from mobile; both are set on
            // every new request.
            SkipSessionValidation = true;
            FromMobile = true;
        }

        /// <summary>
        /// Value indicating whether or not request is from mobile
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool FromMobile { get; set; }
    }
}
