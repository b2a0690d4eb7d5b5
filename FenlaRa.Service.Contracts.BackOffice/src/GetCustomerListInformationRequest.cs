/*
 * Request for list-style information about one record selected by Id, with two required flags,
 * IsActiveOnly and IncludeBillToInformation.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomerListInformationRequest : BaseRequest
    {
        public GetCustomerListInformationRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Neither flag gets a constructor default, so both are false unless the caller sets them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsActiveOnly { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeBillToInformation { get; set; }
    }
}
