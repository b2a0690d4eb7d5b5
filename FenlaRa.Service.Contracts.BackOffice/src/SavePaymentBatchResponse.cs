/*
 * Response to a payment batch save returning one check id, which is Guid.Empty on a new instance.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePaymentBatchResponse : RequestAndResponse.BaseResponse
    {
        public SavePaymentBatchResponse()
        {
            CheckId = Guid.Empty;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid CheckId { get; set; }
    }
}
