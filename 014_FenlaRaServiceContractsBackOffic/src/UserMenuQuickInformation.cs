using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UserMenuQuickInformation
    {
        public UserMenuQuickInformation()
        {
            Name = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }
    }
}
