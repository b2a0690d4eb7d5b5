using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchAgreementListInformation
    {
        public DispatchAgreementListInformation()
        {
            Id = Guid.Empty;
            CustomerAddressId = Guid.Empty;
            CustomerAddress = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime BeginDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerAddressId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress { get; set; }
    }
}
