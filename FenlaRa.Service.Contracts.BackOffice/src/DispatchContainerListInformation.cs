/*
 * Gives the minimal row for listing dispatch containers: the id, the number text and the
 * description. All three default to empty values, so a row built in code holds no nulls.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchContainerListInformation
    {
        public DispatchContainerListInformation()
        {
            Id = Guid.Empty;
            UserDispatchContainerNumber = string.Empty;
            Description = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string UserDispatchContainerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }
    }
}
