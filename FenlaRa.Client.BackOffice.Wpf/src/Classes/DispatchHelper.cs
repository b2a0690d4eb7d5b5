/*
 * Wraps the dispatch service calls and two local checks. Each direct service call goes through
 * Helper.Call, so a null reply is replaced before it is read; the location and image look-ups turn
 * a failure into null or an empty list without showing a message, while the update and scheduling
 * calls return the response for the caller to inspect. PrintWorkOrder reads this computer's
 * dispatch settings to choose between printing and previewing, and the brush walker collects
 * geometry from nested drawing groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;
using FenlaRa.Service.Contracts.BackOffice.Information.WorkOrder;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// Dispatch look-ups and updates shared by the dispatch screens.
    /// </summary>
    public static class DispatchHelper
    {
        /// <summary>
        /// Whether the yard is licensed for mapping.
        /// </summary>
        public static bool HasMapping()
        {
            // Only the first mapping entry is looked at, so a later licensed duplicate is ignored;
            // no entry means no mapping.
            var license = YardOptions.LicenseList.FirstOrDefault(l => l.SoftwareType == SoftwareModule.Mapping);
            return license != null && license.HasLicense;
        }

        /// <summary>
        /// The geometry drawings of a drawing brush, nested groups included.
        /// </summary>
        public static List<GeometryDrawing> GetGeometryFromBrushResource(Brush brush)
        {
            // A brush other than a DrawingBrush yields an empty list rather than null.
            var drawingBrush = brush as DrawingBrush;
            var drawings = new List<GeometryDrawing>();
            // A null Drawing adds nothing, since both casts in AddGeometryDrawings then fail.
            if (drawingBrush != null) AddGeometryDrawings(drawingBrush.Drawing, drawings);
            return drawings;
        }

        /// <summary>
        /// Depth-first: a group's children are visited in order, so a group holding A, a subgroup
        /// of B and C, then D gives A, B, C, D. Drawings that are neither geometry nor group, such
        /// as images or text, are skipped.
        /// </summary>
        private static void AddGeometryDrawings(Drawing drawing, List<GeometryDrawing> drawings)
        {
            var geometryDrawing = drawing as GeometryDrawing;
            if (geometryDrawing != null) drawings.Add(geometryDrawing);
            var group = drawing as DrawingGroup;
            if (group == null) return;
            foreach (var child in group.Children) AddGeometryDrawings(child, drawings);
        }

        public static YardLocationListInformation GetDefaultYardLocation(Guid yardId)
        {
            var request = new GetDefaultYardLocationForYardRequest { YardId = yardId };
            var response = Helper.Call<GetDefaultYardLocationForYardResponse>(service => service.GetDefaultYardLocationForYard(request));
            // Unlike Helper's own look-ups, a failure here shows no message; the caller only sees
            // null.
            return response.Success ? response.YardLocation : null;
        }

        public static YardLocationInformation GetYardLocation(Guid locationId)
        {
            var request = new GetYardLocationRequest { LocationId = locationId };
            var response = Helper.Call<GetYardLocationResponse>(service => service.GetYardLocation(request));
            // Same pattern: a failed read gives null with no message.
            return response.Success ? response.Location : null;
        }

        public static CustomerAddressInformation GetCustomerLocation(Guid customerAddressId)
        {
            var request = new GetCustomerAddressRequest { Id = customerAddressId };
            var response = Helper.Call<GetCustomerAddressResponse>(service => service.GetCustomerAddress(request));
            return response.Success ? response.Address : null;
        }

        /// <summary>
        /// The customer's default address (the one with no address type), or null when there is
        /// none.
        /// </summary>
        public static CustomerAddressInformation GetCustomerDefaultLocation(Guid customerId)
        {
            var request = new GetCustomerAddressesRequest { CustomerId = customerId, IncludeDefault = true };
            var response = Helper.Call<GetCustomerAddressesResponse>(service => service.GetCustomerAddresses(request));
            // The default is the address whose AddressTypeUdlvId is empty; if several have it, the
            // first one returned wins.
            return response.Success ? response.Addresses.FirstOrDefault(a => a.AddressTypeUdlvId == Guid.Empty) : null;
        }

        public static UpdateWorkOrderTripInfoResponse UpdateWorkOrderTripInfo(List<WorkOrderTripQuickInformation> workOrders, CurrentSessionInformation session, bool isServiceSideValidator)
        {
            // A failure is returned unshown, so the caller decides what to display.
            var request = new UpdateWorkOrderTripInfoRequest { WorkOrders = workOrders, CurrentSession = session, IsServiceSideValidator = isServiceSideValidator };
            return Helper.Call<UpdateWorkOrderTripInfoResponse>(service => service.UpdateWorkOrderTripInfo(request));
        }

        public static UpdateWorkOrderStatusResponse UpdateWorkOrderStatus(Guid workOrderId, WorkOrderStatus status)
        {
            // The status is sent as its integer value, so the service's numbering has to match
            // WorkOrderStatus.
            var request = new UpdateWorkOrderStatusRequest { WorkOrderId = workOrderId, Status = (int)status };
            return Helper.Call<UpdateWorkOrderStatusResponse>(service => service.UpdateWorkOrderStatus(request));
        }

        public static ScheduleTripResponse ScheduleTripQuick(ScheduleTripRequest request)
        {
            // The caller builds the whole request; it is forwarded unchanged.
            return Helper.Call<ScheduleTripResponse>(service => service.ScheduleTrip(request));
        }

        public static List<WorkOrderTaskImageInformation> GetWorkOrderImagesByTrip(Guid tripId)
        {
            var request = new GetWorkOrderImagesByTripIdRequest { TripId = tripId };
            var response = Helper.Call<GetWorkOrderImagesByTripIdResponse>(service => service.GetWorkOrderImagesByTripId(request));
            // A failure yields an empty list, so callers can enumerate the result without a null
            // check.
            return response.Success ? response.Images : new List<WorkOrderTaskImageInformation>();
        }

        /// <summary>
        /// Prints the work order ticket on the work order printer set for this computer, or
        /// previews it when the ticket is not set to print.
        /// </summary>
        public static void PrintWorkOrder(Guid workOrderId)
        {
            // Without a configured report id nothing prints or previews; the user is warned
            // instead.
            if (ComputerSettings.DispatchWorkOrderTicketReportId == null)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ReportNotConfigured), icon: MessageBoxImages.Warning);
                return;
            }
            // WorkOrderId filters the report to this work order; the printer parameter carries
            // this computer's work order printer, with "workorder" in Text1.
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel { ParameterName = "WorkOrderId", GuidValue = workOrderId, IsFilter = true, ParameterType = ReportParameterControlTypes.CheckBox },
                new ReportParameterViewModel { ParameterName = "Printer", TextValue = ComputerSettings.DispatchWorkOrderTicketPrinter, Text1 = "workorder", ParameterType = ReportParameterControlTypes.Printer }
            };
            // PrintReportById runs with its default queue setting, so printing goes through the
            // print queue.
            if (ComputerSettings.DispatchWorkOrderTicketIsPrint)
                Helper.PrintReportById(ComputerSettings.DispatchWorkOrderTicketReportId.Value, parameters);
            else
                Helper.PreviewReportById(ComputerSettings.DispatchWorkOrderTicketReportId.Value, parameters);
        }
    }
}
