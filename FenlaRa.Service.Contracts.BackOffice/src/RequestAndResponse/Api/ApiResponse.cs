/*
 * Base reply for the Api types. Success starts false and FailureInformation empty, so a reply
 * counts as failed until code sets Success.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Api
{
    public class ApiResponse
    {
        public ApiResponse()
        {
            this.Success = false;
            this.FailureInformation = string.Empty;
        }

        public bool Success { get; set; }

        public string FailureInformation { get; set; }
    }
}
