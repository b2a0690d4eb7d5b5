namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    /// <summary>
    /// Defines the <see cref="GetTicketsWithValidationStatusByDateRangeResponse" />.
    /// This response is the response for GetTicketsWithValidationStatusByDateRangeRequest.
    /// </summary>
    public class GetTicketsWithValidationStatusByDateRangeResponse : GetCollectionResponse<TicketWithValidationStatusInformation>
    {
    }
}
