/*
 * Response contract that adds nothing to BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateTripQuickResponse : RequestAndResponse.BaseResponse
    {
        public UpdateTripQuickResponse()
        {
         
        }        
    }
}
