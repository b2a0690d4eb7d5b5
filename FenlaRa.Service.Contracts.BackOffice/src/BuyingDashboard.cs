/*
 * Request and response for the buying dashboard's ticket status. The request narrows by yard, a
 * date range, commodity, commodity group, menu and a TicketHeaderStatus. The response carries one
 * DashboardBuyStatusInformation.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDashboardBuyStatusRequest : BaseRequest
    {
        public GetDashboardBuyStatusRequest()
        {
            YardId = Guid.Empty;
            // Each bound comes from its own DateHelper.Now() call, so both hold values taken at
            // construction unless the caller assigns them.
            BeginningDate = DateHelper.Now();
            EndDate = DateHelper.Now();
            // The three optional filters start null. Being nullable, they can stay null and still
            // satisfy IsRequired, which asks only that the member be present.
            CommodityId = null;
            CommodityGroupId = null;
            MenuId = null;
            // Hold is the default until the caller picks another TicketHeaderStatus value.
            Status = TicketHeaderStatus.Hold;
        }
        [DataMember(IsRequired = true)]
        public DateTime BeginningDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CommodityGroupId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? MenuId { get; set; }

        [DataMember(IsRequired = true)]
        public TicketHeaderStatus Status { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetDashboardBuyStatusResponse : BaseResponse
    {
        public GetDashboardBuyStatusResponse()
        {
            // Starts as an empty status object rather than null.
            BuyTicketStatus = new DashboardBuyStatusInformation();
        }

        [DataMember(IsRequired = true)]
        public DashboardBuyStatusInformation BuyTicketStatus { get; set; }
    }
}
