/*
 * Response holding a single IsValid answer, which starts false until the service sets it.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class IsForeignKeyAbleToBeDeletedResponse: RequestAndResponse.BaseResponse
    {
        public IsForeignKeyAbleToBeDeletedResponse()
        {
            this.IsValid = false;
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public bool IsValid { get; set; }
    }
}
