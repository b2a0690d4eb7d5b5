/*
 * Reply to a button menu save; it declares no members of its own beyond BaseResponse.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveButtonMenuResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public SaveButtonMenuResponse()
            : base()
        {

        }
    }
}
