using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Asks whether this server is compatible with the database and needs only the base user
    /// context.
    /// </summary>
    public class GetIsServerCompatibleWithDatabaseRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetIsServerCompatibleWithDatabaseRequest"/> class.
        /// </summary>
        public GetIsServerCompatibleWithDatabaseRequest()
        {
        }

   
    }
    /// <summary>
    /// Tells whether the server and database are compatible.
    /// </summary>
    public class GetIsServerCompatibleWithDatabaseResponse : BaseResponse
        {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetIsServerCompatibleWithDatabaseResponse"/> class.
        /// </summary>
        public GetIsServerCompatibleWithDatabaseResponse()
        {
            // Starts false, so a failed check never reads as compatible.
            IsServerCompatibleWithDatabase = false;
        }

        /// <summary>
        /// Are they compatible
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsServerCompatibleWithDatabase { get; set; }
    }
}
