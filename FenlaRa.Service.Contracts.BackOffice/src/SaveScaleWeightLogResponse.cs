using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Response with the result from the ScaleWeightLog save operation
    /// </summary>
    public class SaveScaleWeightLogResponse : BaseResponse
    {
        /// <summary>
        /// Adds no fields; its constructor sets nothing.
        /// </summary>
        public SaveScaleWeightLogResponse()
        {
        }
    }
}
