namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    /// <summary>
    /// Description a Wcf Response to an <see cref="GetTicketByIdRequest"/>.
    /// </summary>
    public class GetTicketByIdResponse : GetResponse<TicketHeadExtendedInformation>
    {
    }
}
