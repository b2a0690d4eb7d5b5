using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Adds paging, count-only and shipment freight switches to the freight ticket items request.
    /// </summary>
    public class GetFreightTicketItemsExtendedRequest : GetFreightTicketItemsRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetFreightTicketItemsExtendedRequest" /> class.
        /// </summary>
        public GetFreightTicketItemsExtendedRequest()
        {
            // Zero for both CurrentPage and Take leaves paging unset.
            CurrentPage = 0;
            Take = 0;
            GetRecordCount = false;
            // Shipment freight on the invoice is left out unless asked for.
            GetShipmentFreight = false;
        }

        /// <summary>
        /// Page of the result set to return, counted from 0 by default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int CurrentPage { get; set; }

		/// <summary>
		/// Number of records per page; 0 means none was given.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int Take { get; set; }
        /// <summary>
        /// When true, only RecordCount is wanted, not the items.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool GetRecordCount { get; set; }

		/// <summary>
		/// Should we return the shipments freight that fall onto the invoice
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool GetShipmentFreight { get; set; }
    }

    /// <summary>
    /// Adds the total record count to the freight ticket items response.
    /// </summary>
    public class GetFreightTicketItemsExtendedResponse : GetFreightTicketItemsResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetFreightTicketItemsExtendedResponse" /> class.
        /// </summary>
        public GetFreightTicketItemsExtendedResponse()
        {
            // Stays 0 unless a count was asked for.
            RecordCount = 0;
        }

        /// <summary>
        /// Number of matching records when a count is asked for.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
        
    }

    /// <summary>
    /// Asks for freight ticket items, filtered by report parameters.
    /// </summary>
    public class GetFreightTicketItemsRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetFreightTicketItemsRequest" /> class.
        /// </summary>
        public GetFreightTicketItemsRequest()
        {
            // Empty means no filter was picked.
            Parameters = new List<ReportParameterInformation>();
        }
        /// <summary>
        /// The list of report parameters used to send filter selections to the service
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Returns the freight ticket items inside a report holder.
    /// </summary>
    public class GetFreightTicketItemsResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetFreightTicketItemsResponse" /> class.
        /// </summary>
        public GetFreightTicketItemsResponse()
        {
            // Pre-built so callers never meet a null report.
            FreightTicketItemInformationList = new ReportInformation<FreightTicketItemInformation>();
        }
        /// <summary>
        /// The list of freight ticket items
        /// </summary>
        [DataMember(IsRequired = true)]
        public ReportInformation<FreightTicketItemInformation> FreightTicketItemInformationList { get; set; }
    }
}
