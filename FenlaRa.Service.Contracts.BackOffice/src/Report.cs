/*
 * Defines the request and response messages for the back-office reports and printable forms. Every
 * request carries a list of ReportParameterInformation entries as its only field, started empty.
 * Report responses wrap their rows in ReportInformation<T>, where T is the row type for that
 * report. Print responses instead return a plain list of rows plus a list of string-keyed
 * parameter values. Adding a report means adding a matching request, response and row type in the
 * same pattern.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// On a response built by its constructor, Report is already an empty ReportInformation wrapper
    /// rather than null, so the service can fill it without creating one.
    /// </summary>
    public class ServiceAgreementReportResponse : BaseResponse
    {
        public ServiceAgreementReportResponse()
        {
            Report = new ReportInformation<ServiceAgreementReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<ServiceAgreementReportInformation> Report { get; set; }
    }

    /// <summary>
    /// Parameters starts empty and is the request's only field of its own; this type neither checks
    /// nor orders the entries.
    /// </summary>
    public class ServiceAgreementReportRequest : BaseRequest
    {
        public ServiceAgreementReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Same wrapper pattern as above, with TruckListReportInformation as the row type carried
    /// inside ReportInformation.
    /// </summary>
    public class TruckListReportResponse : BaseResponse
    {
        public TruckListReportResponse()
        {
            Report = new ReportInformation<TruckListReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<TruckListReportInformation> Report { get; set; }
    }

    /// <summary>
    /// Like every report request here, a default instance sends an empty parameter list rather than
    /// a missing one.
    /// </summary>
    public class TruckListReportRequest : BaseRequest
    {
        public TruckListReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Work order report rows use WorkOrderReportInformation; the printable work order form below
    /// is a separate message with a different shape.
    /// </summary>
    public class WorkOrderReportResponse : BaseResponse
    {
        public WorkOrderReportResponse()
        {
            Report = new ReportInformation<WorkOrderReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<WorkOrderReportInformation> Report { get; set; }
    }

    public class WorkOrderReportRequest : BaseRequest
    {
        public WorkOrderReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Container list and the two container reports that follow differ only in the row type passed
    /// to ReportInformation.
    /// </summary>
    public class ContainerListReportResponse : BaseResponse
    {
        public ContainerListReportResponse()
        {
            Report = new ReportInformation<ContainerListReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<ContainerListReportInformation> Report { get; set; }
    }

    public class ContainerListReportRequest : BaseRequest
    {
        public ContainerListReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    public class ContainerMovementHistoryReportResponse : BaseResponse
    {
        public ContainerMovementHistoryReportResponse()
        {
            Report = new ReportInformation<ContainerMovementHistoryReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<ContainerMovementHistoryReportInformation> Report { get; set; }
    }

    public class ContainerMovementHistoryReportRequest : BaseRequest
    {
        public ContainerMovementHistoryReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    public class ContainerStatusReportResponse : BaseResponse
    {
        public ContainerStatusReportResponse()
        {
            Report = new ReportInformation<ContainerStatusReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<ContainerStatusReportInformation> Report { get; set; }
    }

    public class ContainerStatusReportRequest : BaseRequest
    {
        public ContainerStatusReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Driver compliance rows use DriverComplianceReportInformation, distinct from the rows of the
    /// driver trips report that follows.
    /// </summary>
    public class DriverComplianceReportResponse : BaseResponse
    {
        public DriverComplianceReportResponse()
        {
            Report = new ReportInformation<DriverComplianceReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<DriverComplianceReportInformation> Report { get; set; }
    }

    public class DriverComplianceReportRequest : BaseRequest
    {
        public DriverComplianceReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    public class DriverTripsReportResponse : BaseResponse
    {
        public DriverTripsReportResponse()
        {
            Report = new ReportInformation<DriverTripsReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<DriverTripsReportInformation> Report { get; set; }
    }

    public class DriverTripsReportRequest : BaseRequest
    {
        public DriverTripsReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Print responses differ from the report responses: Report is a bare list of rows rather than
    /// ReportInformation&lt;T&gt;, and Parameters travels back alongside it as name and value
    /// pairs.
    /// </summary>
    public class PrintWorkOrderResponse : BaseResponse
    {
        public PrintWorkOrderResponse()
        {
            Report = new System.Collections.Generic.List<PrintWorkOrderInformation>();
            // Values are typed object, so DataContractSerializer can send a value only if its
            // runtime type is a primitive or a registered known type. A value of any other type
            // makes serialization fail.
            Parameters = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<PrintWorkOrderInformation> Report { get; set; }
        /// <summary>
        /// Parameters comes back together with the rows, so a caller receives both in one response.
        /// </summary>
        [DataMember(IsRequired = true)] public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> Parameters { get; set; }
    }

    /// <summary>
    /// The request side of a print call has the same shape as a report request, taking
    /// ReportParameterInformation entries rather than key and value pairs.
    /// </summary>
    public class PrintWorkOrderRequest : BaseRequest
    {
        public PrintWorkOrderRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Trip ticket printing follows the print pattern: a bare list of PrintTripInformation rows
    /// plus name and value parameters.
    /// </summary>
    public class PrintTripTicketResponse : BaseResponse
    {
        public PrintTripTicketResponse()
        {
            Report = new System.Collections.Generic.List<PrintTripInformation>();
            Parameters = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<PrintTripInformation> Report { get; set; }
        [DataMember(IsRequired = true)] public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> Parameters { get; set; }
    }

    /// <summary>
    /// Print requests take the same ReportParameterInformation list as report requests, so only the
    /// response shape tells a print call from a report call.
    /// </summary>
    public class PrintTripTicketRequest : BaseRequest
    {
        public PrintTripTicketRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Service agreement printing returns form rows of ServiceAgreementFormInformation. These are
    /// separate from the ServiceAgreementReportInformation rows of the report at the top of this
    /// file.
    /// </summary>
    public class PrintServiceAgreementResponse : BaseResponse
    {
        public PrintServiceAgreementResponse()
        {
            // The constructor starts both lists empty, so a code-built response with no rows
            // serializes two empty collections.
            Report = new System.Collections.Generic.List<ServiceAgreementFormInformation>();
            Parameters = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ServiceAgreementFormInformation> Report { get; set; }
        [DataMember(IsRequired = true)] public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> Parameters { get; set; }
    }

    public class PrintServiceAgreementRequest : BaseRequest
    {
        public PrintServiceAgreementRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Dispatch container printing returns DispatchContainerPrintInformation rows with the same
    /// object-valued parameter list as the other print responses.
    /// </summary>
    public class PrintDispatchContainerResponse : BaseResponse
    {
        public PrintDispatchContainerResponse()
        {
            Report = new System.Collections.Generic.List<DispatchContainerPrintInformation>();
            Parameters = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<DispatchContainerPrintInformation> Report { get; set; }
        [DataMember(IsRequired = true)] public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> Parameters { get; set; }
    }

    public class PrintDispatchContainerRequest : BaseRequest
    {
        public PrintDispatchContainerRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// This request is declared before its response, unlike the pairs above; the order has no
    /// effect on the contract.
    /// </summary>
    public class DispatchServiceHistoryReportRequest : BaseRequest
    {
        public DispatchServiceHistoryReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// The wrapper here is named DispatchServiceHistory instead of Report. Code that handles report
    /// responses uniformly through the Report property must handle this type separately.
    /// </summary>
    public class DispatchServiceHistoryReportResponse : BaseResponse
    {
        public DispatchServiceHistoryReportResponse()
        {
            DispatchServiceHistory = new ReportInformation<DispatchServiceHistoryReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<DispatchServiceHistoryReportInformation> DispatchServiceHistory { get; set; }
    }

    public class TruckMileageReportRequest : BaseRequest
    {
        public TruckMileageReportRequest()
        {
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Truck mileage returns to the usual Report property and wrapper, with
    /// TruckMileageReportInformation rows.
    /// </summary>
    public class TruckMileageReportResponse : BaseResponse
    {
        public TruckMileageReportResponse()
        {
            Report = new ReportInformation<TruckMileageReportInformation>();
        }

        [DataMember(IsRequired = true)] public ReportInformation<TruckMileageReportInformation> Report { get; set; }
    }
}
