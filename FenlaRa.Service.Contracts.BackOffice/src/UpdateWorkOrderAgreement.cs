/*
 * Contract pair that sets a work order's agreement: the request names the work order and an
 * optional agreement id, and the response adds nothing to BaseResponse.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateWorkOrderAgreementRequest : BaseRequest
    {
        public UpdateWorkOrderAgreementRequest()
        {
            WorkOrderId = Guid.Empty;
            // Guid?, so null is a valid value to send, and it is the default.
            AgreementId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? AgreementId { get; set; }
    }

    public class UpdateWorkOrderAgreementResponse : BaseResponse
    {
        public UpdateWorkOrderAgreementResponse()
        {            
        }
    }
}
