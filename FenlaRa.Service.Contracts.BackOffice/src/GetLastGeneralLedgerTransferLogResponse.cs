/*
 * Response holding one GeneralLedgerTransferLogInformation from the Information namespace, exposed
 * through a property of the same name as its type; the constructor creates an empty instance so it
 * starts non-null.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetLastGeneralLedgerTransferLogResponse : BaseResponse
    {
        public GetLastGeneralLedgerTransferLogResponse()
        {
            GeneralLedgerTransferLogInformation = new Information.GeneralLedgerTransferLogInformation();
        }

        [DataMember(IsRequired = true)]
        public Information.GeneralLedgerTransferLogInformation GeneralLedgerTransferLogInformation { get; set; }
    }
}
