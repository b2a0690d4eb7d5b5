/*
 * Response for saving AP line items that adds no members to BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveAccountPayableResponse : RequestAndResponse.BaseResponse
    {
        public SaveAccountPayableResponse()
        {
          
        }
    }
}
