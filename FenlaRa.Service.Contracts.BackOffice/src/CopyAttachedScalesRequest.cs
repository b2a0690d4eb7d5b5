/*
 * Request contract naming an item by Id, the settings to copy from and to, and the user making the
 * copy; all four members are required.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CopyAttachedScalesRequest : BaseRequest
    {
        public CopyAttachedScalesRequest()
        {
            // Guids start as Guid.Empty and User as an empty string, so an unfilled request
            // carries empty values rather than a null User.
            this.Id = System.Guid.Empty;
            this.OldSettingsId = System.Guid.Empty;
            this.NewSettingsId = System.Guid.Empty;
            this.User = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public System.Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public System.Guid OldSettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public System.Guid NewSettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public string User { get; set; }        
    }
}
