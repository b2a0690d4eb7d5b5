using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Asks whether this is a single-server install and needs only the base user context.
    /// </summary>
    public class GetIsSingleServerRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetIsSingleServerRequest"/> class.
        /// </summary>
        public GetIsSingleServerRequest()
        {
        }

   
    }
    /// <summary>
    /// Tells whether the install is a single server.
    /// </summary>
    public class GetIsSingleServerResponse : BaseResponse
        {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetIsSingleServerResponse"/> class.
        /// </summary>
        public GetIsSingleServerResponse()
        {
            // Starts false unless the service confirms a single server.
            IsSingleServer = false;
        }

        /// <summary>
        /// Is the current setup a single server installation
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsSingleServer { get; set; }
    }
}
