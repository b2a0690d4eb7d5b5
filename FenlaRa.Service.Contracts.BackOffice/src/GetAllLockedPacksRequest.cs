using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to return all locked pack record.
    /// </summary>
    public class GetAllLockedPacksRequest : BaseRequest
    {
        /// <summary>
        /// Adds no fields; its constructor sets nothing.
        /// </summary>
        public GetAllLockedPacksRequest()
        {
        }
    }
}
