/*
 * Bundles a cashier-from-AP-line request and a check save request into one request. The
 * constructor creates both, so each nested request also gets its own constructor defaults.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveApCashierByCheckRequest : RequestAndResponse.BaseRequest
    {
        public SaveApCashierByCheckRequest()
        {
            ApCashierFromApLineRequest = new SaveAccountPayableCashierFromApLineRequest();
            ApCheckRequest = new SaveAccountPayableCheckRequest();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public SaveAccountPayableCashierFromApLineRequest ApCashierFromApLineRequest { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public SaveAccountPayableCheckRequest ApCheckRequest { get; set; }
    }
}
