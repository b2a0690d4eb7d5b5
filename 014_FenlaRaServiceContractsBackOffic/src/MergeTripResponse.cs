using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.BaseItems;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// No fields beyond BaseResponse.
    /// </summary>
    public class MergeTripResponse : BaseResponse
    {
        public MergeTripResponse()
            : base()
        {
            
        }
    }
}
