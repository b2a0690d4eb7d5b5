namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check
{
    /// <summary>
    /// Defines the <see cref="UpdateCheckClearanceResponse" />.
    /// This is the response to the <see cref="UpdateCheckClearanceRequest"/>.
    /// </summary>
    public class UpdateCheckClearanceResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateCheckClearanceResponse" /> class.</summary>
        public UpdateCheckClearanceResponse()
            : base()
        {
        }
    }
}
