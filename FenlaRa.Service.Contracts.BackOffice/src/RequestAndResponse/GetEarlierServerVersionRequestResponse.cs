using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Asks for the earliest server version and needs nothing beyond the base user context.
    /// </summary>
    public class GetEarliestServerVersionRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEarliestServerVersionRequest"/> class.
        /// </summary>
        public GetEarliestServerVersionRequest()
        {
            
        }
        
    }

    /// <summary>
    /// Returns the earliest server version found.
    /// </summary>
    public class GetEarliestServerVersionResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetEarliestServerVersionResponse"/> class.
        /// </summary>
        public GetEarliestServerVersionResponse()
        {

            // Pre-built so callers can read VersionInformation without a null check even when
            // Success is false.
            VersionInformation = new VersionInformation();
        }

        /// <summary>
        /// Earliest server version
        /// </summary>
        [DataMember(IsRequired = true)]
        public VersionInformation VersionInformation { get; set; }
    }
}
