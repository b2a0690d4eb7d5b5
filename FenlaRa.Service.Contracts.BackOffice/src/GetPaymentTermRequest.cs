/*
 * Request message adding one required Guid, Id, to BaseRequest, set to Guid.Empty by the
 * constructor.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentTermRequest : BaseRequest
    {
        public GetPaymentTermRequest() :
            base()
        {
            this.Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
