namespace FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The Belmevex service information.
    /// </summary>
    [DataContract]
    public class BelmeVexServiceInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BelmeVexServiceInformation"/> class.
        /// </summary>
        public BelmeVexServiceInformation()
        {
            // Unlike the other contracts, this one gets a fresh Guid on construction, so every new
            // instance already has a distinct identity. Code that treats Guid.Empty as "not yet
            // saved" will not see that value here.
            this.Id = Guid.NewGuid();
            this.YardId = Guid.Empty;
            this.UserName = string.Empty;
            // Password is sent in plain text as a required data member and starts as an empty
            // string.
            this.Password = string.Empty;
            this.FacilityRegNumber = string.Empty;
            // BelmeVexServiceType is a plain int, and 0 is its default. Its meaning depends on
            // the code that reads it.
            this.BelmeVexServiceType = 0;
            this.DoNotBuySearchEnabled = false;
            this.Url = string.Empty;
            // Every member is marked IsRequired, so CameraList starts as an empty list rather than
            // null. Strings start empty for the same reason.
            this.CameraList = new List<BelmeVexServiceCameraInformation>();
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the facility reg number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string FacilityRegNumber { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int BelmeVexServiceType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [do not buy search enabled].
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool DoNotBuySearchEnabled { get; set; }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the camera list.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<BelmeVexServiceCameraInformation> CameraList { get; set; }
    }

    /// <summary>
    /// Belmevex service camera information.
    /// </summary>
    [DataContract]
    public class BelmeVexServiceCameraInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BelmeVexServiceCameraInformation"/> class.
        /// </summary>
        public BelmeVexServiceCameraInformation()
        {
            // An empty Guid here means the camera has no assigned identity yet.
            this.Id = Guid.Empty;
            this.CameraName = string.Empty;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the camera.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CameraName { get; set; }
    }

    /// <summary>
    /// BelmeVex Service Log information.
    /// </summary>
    [DataContract]
    public class BelmeVexServiceLogInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BelmeVexServiceLogInformation"/> class.
        /// </summary>
        public BelmeVexServiceLogInformation()
        {
            this.Id = Guid.Empty;
            this.BelmeVexServiceId = Guid.Empty;
            // This class uses DateTime.Now directly, while the other contracts use
            // DateHelper.Now(). StartDate, EndDate and TransferDate each come from a separate
            // call, so they can differ by a few ticks.
            this.StartDate = DateTime.Now;
            this.EndDate = DateTime.Now;
            this.TransferDate = DateTime.Now;
            this.UserId = Guid.Empty;
            this.StartReceiptNumber = string.Empty;
            this.EndReceiptNumber = string.Empty;
            // The ticket bounds are longs and the receipt bounds are strings.
            // BelmeVexServiceFilter tells which pair of bounds applies, and it defaults to
            // Receipt_Number.
            this.StartTicketNumber = 0;
            this.EndTicketNumber = 0;
            this.BelmeVexServiceFilter = BelmeVexServiceFilter.Receipt_Number;
            this.HasErrors = false;
            // PassedCount and ItemCount both start at 0. For example, ItemCount 10 with
            // PassedCount 8 leaves 2 items that did not pass. HasErrors is set separately and is
            // not derived from these counts.
            this.PassedCount = 0;
            this.ItemCount = 0;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the belmevex service id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid BelmeVexServiceId { get; set; }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the transfer date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime TransferDate { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets or sets the start receipt number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string StartReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the end receipt number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string EndReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the start ticket number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long StartTicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the end ticket number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long EndTicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the belmevex service filter.
        /// </summary>
        [DataMember(IsRequired = true)]
        public BelmeVexServiceFilter BelmeVexServiceFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [has errors].
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasErrors { get; set; }

        /// <summary>
        /// Gets or sets the passed count.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int PassedCount { get; set; }

        /// <summary>
        /// Gets or sets the item count.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ItemCount { get; set; }
    }

    /// <summary>
    /// Holds one ticket sent to the belmevex service. Nested members start as empty objects
    /// rather than null because every member is required.
    /// </summary>
    [DataContract]
    public class BelmeVexServiceTransactionInformation
    {
        public BelmeVexServiceTransactionInformation()
        {
            this.TicketId = Guid.Empty;
            this.TicketNumber = 0;
            // DateClosed is nullable, so null stands for a ticket that is not yet closed. It is
            // still serialized as an explicit nil because the member is required.
            this.DateClosed = null;
            this.Items = new List<BelmeVexServiceTransactionItemInformation>();
            // VehicleInfo and CustomerInfo are created up front so callers can fill in their
            // fields without null checks.
            this.VehicleInfo = new BelmeVexServiceTransactionVehicleInformation();
            this.CustomerInfo = new BelmeVexServiceTransactionCustomerInformation();
            this.ReceiptNumber = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketId { get; set; }
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
        [DataMember(IsRequired = true)]
        public List<BelmeVexServiceTransactionItemInformation> Items { get; set; }
        [DataMember(IsRequired = true)]
        public BelmeVexServiceTransactionVehicleInformation VehicleInfo { get; set; }
        [DataMember(IsRequired = true)]
        public BelmeVexServiceTransactionCustomerInformation CustomerInfo { get; set; }
        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }
    }

    /// <summary>
    /// Holds one line item of a ticket. Quantity and NetWeight are decimal, so weights keep exact
    /// decimal digits.
    /// </summary>
    [DataContract]
    public class BelmeVexServiceTransactionItemInformation
    {
        public BelmeVexServiceTransactionItemInformation()
        {
            // A sequence number of 0 means the position has not been set yet.
            this.TicketLineItemSequenceNumber = 0;
            this.CommodityPrintDescription = string.Empty;
            this.ItemType = string.Empty;
            this.UnitOfMeasure = string.Empty;
            this.Quantity = 0;
            this.NetWeight = 0;
        }

        [DataMember(IsRequired = true)]
        public int TicketLineItemSequenceNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityPrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string ItemType { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
    }

    /// <summary>
    /// Holds the vehicle on a ticket. TransportUdlvId is nullable because a ticket may carry no
    /// transport value.
    /// </summary>
    [DataContract]
    public class BelmeVexServiceTransactionVehicleInformation
    {
        public BelmeVexServiceTransactionVehicleInformation()
        {
            this.TransportUdlvId = null;
            // The plate number and issue state start as empty strings rather than null, because
            // required strings must serialize with a value.
            this.LicensePlateNumber = string.Empty;
            this.LicensePlateIssueState = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid? TransportUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public string LicensePlateNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string LicensePlateIssueState { get; set; }
    }
}
