using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Response with the result of the saving operation for the inventory months
    /// </summary>
    public class SaveRollInventoryMonthResponse : BaseResponse
    {
        /// <summary>
        /// Adds no fields; its constructor sets nothing.
        /// </summary>
        public SaveRollInventoryMonthResponse()
        {
        }
    }
}
