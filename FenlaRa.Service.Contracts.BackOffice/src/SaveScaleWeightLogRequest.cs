using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to save information to the scale weight log in the database
    /// </summary>
    public class SaveScaleWeightLogRequest : BaseRequest
    {
        public SaveScaleWeightLogRequest()
        {
            // Created up front so a locally built request never sends a null log.
            Log = new ScaleWeightLogInformation();
        }

        [DataMember(IsRequired = true)]
        public ScaleWeightLogInformation Log { get; set; }
    }
}
