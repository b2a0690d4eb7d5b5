namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Carries no user context and has no DataContract, so the service acts without knowing the
    /// caller.
    /// </summary>
    public class CreateRegistryTablesRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRegistryTablesRequest"/> class.
        /// </summary>
        public CreateRegistryTablesRequest()
        {
        }
    }

    /// <summary>
    /// Reports only the base success flag and failure text.
    /// </summary>
    public class CreateRegistryTablesResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateRegistryTablesResponse"/> class.
        /// </summary>
        public CreateRegistryTablesResponse()
        {
        }

    }
}
