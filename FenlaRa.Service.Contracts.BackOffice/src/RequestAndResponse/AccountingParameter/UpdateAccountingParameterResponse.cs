/*
 * Declares no members of its own; the reply holds only what BaseResponse defines.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter
{
    public class UpdateAccountingParameterResponse : BaseResponse
    {
    }
}
