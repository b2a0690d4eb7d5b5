/*
 * Request asking whether the row with the given Id in the named table can be deleted. Both members
 * are required, starting as Guid.Empty and an empty string.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class IsForeignKeyAbleToBeDeletedRequest : RequestAndResponse.BaseRequest
    {
        public IsForeignKeyAbleToBeDeletedRequest()
        {
            this.Id = System.Guid.Empty;
            this.TableName = System.String.Empty;
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public System.Guid Id { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string TableName { get; set; }
    }
}
