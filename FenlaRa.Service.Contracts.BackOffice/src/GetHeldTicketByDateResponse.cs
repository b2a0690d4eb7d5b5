/*
 * Returns held ticket data by date inside ReportInformation of HeldTicketReportByDateInformation;
 * GetHeldTicketByDateExtendedResponse derives from this class and adds a record count.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    ///  Response with held ticket infor by given date
    /// </summary>
    public class GetHeldTicketByDateResponse : BaseResponse
    {
        public GetHeldTicketByDateResponse()
        {
            // Created empty, so readers get an instance before the service fills it.
            HeldTicketsInfo = new ReportInformation<HeldTicketReportByDateInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<HeldTicketReportByDateInformation> HeldTicketsInfo { get; set; }
    }
}
