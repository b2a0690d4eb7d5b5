using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Takes no input and does not derive from BaseRequest, so no user context goes with it.
    /// </summary>
    public class GetAllServerVersionsEqualDatabaseVersionRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetAllServerVersionsEqualDatabaseVersionRequest"/> class.
        /// </summary>
        public GetAllServerVersionsEqualDatabaseVersionRequest()
        {
        }
    }
    public class GetAllServerVersionsEqualDatabaseVersionResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetAllServerVersionsEqualDatabaseVersionResponse"/> class.
        /// </summary>
        public GetAllServerVersionsEqualDatabaseVersionResponse()
        {
            // Starts false, so a failed or unfinished check never reads as versions matching.
            AllServerVersionsEqualDatabaseVersion = false;
        }

        /// <summary>
        /// Are the versions equal
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool AllServerVersionsEqualDatabaseVersion { get; set; }
    }
}
