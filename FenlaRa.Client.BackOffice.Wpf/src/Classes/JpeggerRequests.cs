/*
 * Plain property bags that carry requests to, and replies from, the Jpegger class. The response
 * types derive from BaseResponse, so they share its Success and FailureInformation.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    /// <summary>
    /// The internal address is tried first; an empty external address means the external attempt is
    /// skipped entirely.
    /// </summary>
    public class TestJpeggerConnectionRequest
    {
        public string InternalIpAddress { get; set; }
        public int InternalIpPort { get; set; }
        public string ExternalIpAddress { get; set; }
        public int ExternalIpPort { get; set; }
    }

    /// <summary>
    /// The address that answered, and whether it was the external one.
    /// </summary>
    public class TestJpeggerConnectionResponse : BaseResponse
    {
        public bool IsExternal { get; set; }
        public string IpAddress { get; set; }
        public int IpPort { get; set; }
    }

    /// <summary>
    /// SourceTable and SourceId are sent as source_table and source_id; the destination fields fill
    /// the rest of the COPY command.
    /// </summary>
    public class JpeggerCopyRequest
    {
        public string SourceTable { get; set; }
        public string SourceId { get; set; }
        public JpeggerCameraCaptureInformation DestinationTableInfo { get; set; }
    }

    public class JpeggerUpdateShipmentPicturesRequest
    {
        public string Location { get; set; }
        public string TicketNumber { get; set; }
        public string BookingNumber { get; set; }
        public string ContainerNumber { get; set; }
        public string ContractNumber { get; set; }
        public string ContractName { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNumber { get; set; }
        /// <summary>
        /// Used to open a direct connection for the update, instead of the yard's configured
        /// Jpegger address.
        /// </summary>
        public string IpAddress { get; set; }
        public int IpPort { get; set; }
    }

    /// <summary>
    /// Asks a Jpegger fetch station to pick up the pictures of a shipment.
    /// </summary>
    public class GoFetchRequest
    {
        public string FetchId { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Sent to Jpegger in the ticket_nbr field.
        /// </summary>
        public long ShipmentNumber { get; set; }
        public string ContainerNumber { get; set; }
        public long ContractNumber { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNumber { get; set; }
        public string BookingNumber { get; set; }
        /// <summary>
        /// Sent as "1" or "0", so it is always part of the command.
        /// </summary>
        public bool IsVoid { get; set; }
    }

    public class GetFetchListResponse : BaseResponse
    {
        public GetFetchListResponse()
        {
            // Names starts empty, so a failed reply has an empty list, not null.
            Names = new List<string>();
        }

        public List<string> Names { get; set; }
    }

    /// <summary>
    /// The reply of an EZ Cash request, inquiry or void.
    /// </summary>
    public class EzCashResponse
    {
        /// <summary>
        /// Send and SendFields read only this flag. When Jpegger gives no reply, EzCashCall sets it
        /// false and puts its message in FailureString.
        /// </summary>
        public bool Success { get; set; }
        public string FailureString { get; set; }
        public string Barcode { get; set; }
        public bool Reprint { get; set; }
        public string CardStatus { get; set; }
        public decimal InitialAmount { get; set; }
        public decimal AvailableAmount { get; set; }
        public bool PartialPay { get; set; }
        public bool Rejected { get; set; }
    }
}
