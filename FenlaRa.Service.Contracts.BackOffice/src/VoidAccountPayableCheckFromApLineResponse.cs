/*
 * Session update response over AP line items for voiding a check from an AP line, adding no
 * members.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class VoidAccountPayableCheckFromApLineResponse : SessionUpdateResponse<AccountPayableLineItemInformation>
    {
        public VoidAccountPayableCheckFromApLineResponse()
        {

        }
    }
}
