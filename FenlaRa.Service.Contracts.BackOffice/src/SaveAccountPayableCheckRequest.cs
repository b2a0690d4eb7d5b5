/*
 * Request carrying one AccountPayableCheckInformation to save, created in the constructor so a new
 * request holds an empty check rather than null.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveAccountPayableCheckRequest : RequestAndResponse.BaseRequest
    {
        public SaveAccountPayableCheckRequest()
        {
            AccountPayableCheck = new AccountPayableCheckInformation();//object for ccountPayableCheckInformation class
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AccountPayableCheckInformation AccountPayableCheck { get; set; }
    }
}
