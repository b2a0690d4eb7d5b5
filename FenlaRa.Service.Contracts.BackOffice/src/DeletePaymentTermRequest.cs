/*
 * Request message with a single required Guid, Id, over BaseRequest; the constructor starts it at
 * Guid.Empty until the caller assigns it.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeletePaymentTermRequest : BaseRequest
    {
        public DeletePaymentTermRequest() :
            base()
        {
            this.Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
