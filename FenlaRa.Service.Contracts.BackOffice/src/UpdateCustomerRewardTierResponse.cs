/*
 * Response for a reward tier update; it declares no members of its own.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateCustomerRewardTierResponse : RequestAndResponse.BaseResponse
    {
        public UpdateCustomerRewardTierResponse() { }
    }
}
