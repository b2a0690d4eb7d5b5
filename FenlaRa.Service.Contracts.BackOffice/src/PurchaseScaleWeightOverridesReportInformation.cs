using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Class Purchase Scale Weight Override Report Information.
    /// </summary>
    [DataContract]
    public class PurchaseScaleWeightOverridesReportInformation
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="PurchaseScaleWeightOverridesReportInformation"/> class. 
        /// </summary>
        public PurchaseScaleWeightOverridesReportInformation()
        {
            Company = string.Empty;
            // DateCreated takes DateHelper.Now() rather than DateTime.Today as in the purchases
            // record. The two reports' default timestamps may therefore differ in both time of day
            // and source.
            DateCreated = DateHelper.Now();
            GrossWeight = 0;
            Name = string.Empty;
            Oper = string.Empty;
            PrintDescription = string.Empty;
            // ScaleGrossWeight and ScaleTareWeight sit beside GrossWeight and TareWeight so that
            // one row can carry two weight pairs side by side. All four start at zero, so a zero
            // pair does not by itself show that no weight was taken.
            ScaleGrossWeight = 0;
            ScaleTareWeight = 0;
            Source = string.Empty;
            TareWeight = 0;
            TicketNumber = 0;
            // IsTruckScale defaults to false, so a record that never sets it reads as not a truck
            // scale.
            IsTruckScale = false;
            TicketHeadId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
        }

        /// <summary>
        /// Gets or sets the Company.
        /// </summary>
        /// <value>The Company.</value>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the created Date.
        /// </summary>
        /// <value>The date created.</value>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the gross weight.
        /// </summary>
        /// <value>The gross weight.</value>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the oper.
        /// </summary>
        /// <value>The oper.</value>
        [DataMember(IsRequired = true)]
        public string Oper { get; set; }

        /// <summary>
        /// Gets or sets the Commodity print description.
        /// </summary>
        /// <value>The Commodity print description.</value>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// Gets or sets the scale gross weight.
        /// </summary>
        /// <value>The scale gross weight.</value>
        [DataMember(IsRequired = true)]
        public decimal ScaleGrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the scale tare weight.
        /// </summary>
        /// <value>The scale tare weight.</value>
        [DataMember(IsRequired = true)]
        public decimal ScaleTareWeight { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        [DataMember(IsRequired = true)]
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the tare weight.
        /// </summary>
        /// <value>
        /// The tare weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>
        /// The ticket number.
        /// </value>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is truck scale.
        /// </summary>
        /// <value><c>true</c> if this instance is truck scale; otherwise, <c>false</c>.</value>
        [DataMember(IsRequired = true)]
        public bool IsTruckScale { get; set; }

        /// <summary>
        /// Gets or sets the Ticket Head Id.
        /// </summary>
        /// <value>The Ticket Head Id.</value>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        /// <summary>
        /// Gets or sets the Yard Id.
        /// </summary>
        /// <value>The Yard Id.</value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets the Yard Name.
        /// </summary>
        /// <value>The Yard Name.</value>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
    }
}
