/*
 * Request for a single dispatch email by its required Id, which starts as Guid.Empty.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDispatchEmailRequest : RequestAndResponse.BaseRequest
    {
        public GetDispatchEmailRequest()
        {
            this.Id = System.Guid.Empty;
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public System.Guid Id { get; set; }
    }
}
