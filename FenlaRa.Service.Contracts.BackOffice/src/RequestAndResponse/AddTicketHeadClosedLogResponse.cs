using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Defines a response object returned by <see cref="IAddTicketHeadClosedLogRequestHandler"/> 
    /// to a "AddTicketHeadClosedLogRequest" request.
    /// </summary>
    public class AddTicketHeadClosedLogResponse : BaseResponse
    {
    }
}
