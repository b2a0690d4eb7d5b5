/*
 * Session update response over AP line items that adds no members of its own.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class VoidAccountPayableAndCashierResponse : SessionUpdateResponse<AccountPayableLineItemInformation>
    {
        public VoidAccountPayableAndCashierResponse()
        {

        }
    }
}
