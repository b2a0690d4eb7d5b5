/*
 * Same shape as the check void response: a session update response over AP line items with no
 * members of its own.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class VoidAccountPayableCreditCardFromApLineResponse : SessionUpdateResponse<AccountPayableLineItemInformation>
    {
        public VoidAccountPayableCreditCardFromApLineResponse()
        {
          
        }
    }
}
