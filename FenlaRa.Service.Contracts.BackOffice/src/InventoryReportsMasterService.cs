/*
 * Defines request and response pairs for the inventory reports and tag prints. Every request here
 * has the same shape: a BaseRequest with one Parameters list of ReportParameterInformation,
 * started empty so callers add parameters to it. Report responses wrap their rows in
 * ReportInformation<T>, with a row type for each report. The two tag print responses return a
 * plain list of print items instead. Each response pre-builds its payload, so a newly built
 * response reads as empty rather than null.
 */
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class InventoryPackHistoryReportRequest : BaseRequest
    {
        public InventoryPackHistoryReportRequest()
        {
            // The request fixes no parameter names or count. It carries the list exactly as the
            // caller fills it.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class InventoryPackHistoryReportResponse : BaseResponse
    {
        public InventoryPackHistoryReportResponse()
        {
            // ReportInformation<T> is built with its parameterless constructor, so its contents
            // start as whatever that type sets up by default.
            ReportData = new ReportInformation<InventoryPackHistoryReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<InventoryPackHistoryReportInformation> ReportData { get; set; }
    }

    /// <summary>
    /// The status report uses the same parameter-list request as the pack history report. Only the
    /// row type in its response differs.
    /// </summary>
    public class InventoryStatusReportRequest : BaseRequest
    {
        public InventoryStatusReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class InventoryStatusReportResponse : BaseResponse
    {
        public InventoryStatusReportResponse()
        {
            ReportData = new ReportInformation<InventoryStatusReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<InventoryStatusReportInformation> ReportData { get; set; }
    }

    /// <summary>
    /// The valuation request matches the others. Its response rows are
    /// InventoryValuationReportInformation.
    /// </summary>
    public class InventoryValuationReportRequest : BaseRequest
    {
        public InventoryValuationReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class InventoryValuationReportResponse : BaseResponse
    {
        public InventoryValuationReportResponse()
        {
            ReportData = new ReportInformation<InventoryValuationReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<InventoryValuationReportInformation> ReportData { get; set; }
    }

    public class MtdInventoryActivityReportRequest : BaseRequest
    {
        public MtdInventoryActivityReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Follows the same wrapper pattern, with MtdInventoryActivityReportInformation as the row
    /// type.
    /// </summary>
    public class MtdInventoryActivityReportResponse : BaseResponse
    {
        public MtdInventoryActivityReportResponse()
        {
            ReportData = new ReportInformation<MtdInventoryActivityReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<MtdInventoryActivityReportInformation> ReportData { get; set; }
    }

    /// <summary>
    /// Tickets by inventory pack use the same parameter-list request. The response rows are
    /// TicketsByInventoryPackReportInformation.
    /// </summary>
    public class TicketsByInventoryPackReportRequest : BaseRequest
    {
        public TicketsByInventoryPackReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class TicketsByInventoryPackReportResponse : BaseResponse
    {
        public TicketsByInventoryPackReportResponse()
        {
            ReportData = new ReportInformation<TicketsByInventoryPackReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<TicketsByInventoryPackReportInformation> ReportData { get; set; }
    }

    /// <summary>
    /// The yard transfer report and the in-progress variant below use separate request classes with
    /// the same single Parameters member.
    /// </summary>
    public class YardTransferReportRequest : BaseRequest
    {
        public YardTransferReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class YardTransferReportResponse : BaseResponse
    {
        public YardTransferReportResponse()
        {
            ReportData = new ReportInformation<YardTransferReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<YardTransferReportInformation> ReportData { get; set; }
    }

    public class YardTransferInProgressReportRequest : BaseRequest
    {
        public YardTransferInProgressReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class YardTransferInProgressReportResponse : BaseResponse
    {
        public YardTransferInProgressReportResponse()
        {
            // Reuses YardTransferReportInformation as the row type. In-progress and completed
            // transfer reports therefore share one row shape, and the same client code can read
            // both.
            ReportData = new ReportInformation<YardTransferReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<YardTransferReportInformation> ReportData { get; set; }
    }

    /// <summary>
    /// The tag print request takes report parameters like the reports above, but its response is
    /// shaped differently.
    /// </summary>
    public class GetInventoryTagPrintRequest : BaseRequest
    {
        public GetInventoryTagPrintRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class GetInventoryTagPrintResponse : BaseResponse
    {
        public GetInventoryTagPrintResponse()
        {
            // Unlike the report responses above, tag prints come back as a flat List rather than
            // inside a ReportInformation wrapper.
            ReportItems = new List<InventoryTagPrintInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryTagPrintInformation> ReportItems { get; set; }
    }

    public class GetInventoryTagSlipPrintRequest : BaseRequest
    {
        public GetInventoryTagSlipPrintRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class GetInventoryTagSlipPrintResponse : BaseResponse
    {
        public GetInventoryTagSlipPrintResponse()
        {
            // The slip variant mirrors the tag print pair but uses its own item type,
            // InventoryTagSlipPrintInformation.
            ReportItems = new List<InventoryTagSlipPrintInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryTagSlipPrintInformation> ReportItems { get; set; }
    }
}
