/*
 * Declares no members; the result is carried in ApiResponse's Success and FailureInformation.
 */
namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket.Api
{
    public class ApiPayAccountsPayableLineItemResponse : RequestAndResponse.Api.ApiResponse
    {
    }
}
