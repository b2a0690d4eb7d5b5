/*
 * Request message holding a nullable PaymentTermId and a StartDate; the constructor sets
 * PaymentTermId to Guid.Empty and StartDate to the value DateHelper.Now() returns when the request
 * is built.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPaymentTermDueDateRequest : BaseRequest
    {
        public GetPaymentTermDueDateRequest() :
            base()
        {
            this.PaymentTermId = Guid.Empty;
            this.StartDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid? PaymentTermId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }
    }
}
