/*
 * Request message carrying one PaymentTermInformation in Term, created empty by the constructor so
 * a request built in code starts non-null.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePaymentTermRequest : BaseRequest
    {
        public SavePaymentTermRequest() :
            base()
        {
            Term = new PaymentTermInformation();
        }

        [DataMember(IsRequired = true)]
        public PaymentTermInformation Term { get; set; }
    }
}
