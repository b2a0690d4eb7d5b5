/*
 * Flat record for one line of a weight-only ticket report, combining ticket, weight, customer
 * contact and yard fields into one serializable row.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// With DataContract on the class, only members marked DataMember are serialized; YardId below
    /// has no such mark, so it is not sent over the wire.
    /// </summary>
    [DataContract]
    public class WeigthOnlyTicketReportInformation
    {
        /// <summary>
        /// Sets every member to a neutral value: empty strings, Guid.Empty, zeros, and
        /// DateHelper.Now() for the two dates. DataContractSerializer does not run this constructor
        /// when it deserializes, so these defaults apply only to objects built in code.
        /// </summary>
        public WeigthOnlyTicketReportInformation()
        {
            TicketHeadId = Guid.Empty;
            StatusDisplay = string.Empty;
            // Status holds a numeric code and StatusDisplay a separate string; nothing here keeps
            // the two in step.
            Status = 0;
            Code = string.Empty;
            PrintDescription = string.Empty;
            Company = string.Empty;
            // DateClosed is nullable but starts with a date, so a null here only comes from
            // explicit assignment or from a message.
            DateClosed = DateHelper.Now();
            // Weights start at zero; the class holds gross, tare and net side by side and does not
            // compute one from the others.
            GrossWeight = decimal.Zero;
            Oper = string.Empty;
            ScaleUnit = string.Empty;
            TicketDate = DateHelper.Now();
            TicketNumber = 0;
            UnitOfMeasure = string.Empty;
            TareWeight = decimal.Zero;
            CustomerNumber = string.Empty;
            NetWeight = decimal.Zero;
            HoldDescription = string.Empty;
            CustomerCompanyName = string.Empty;
            CustomerFirstName = string.Empty;
            CustomerLastName = string.Empty;
            CustomerMiddleName = string.Empty;
            CustomerAddress1 = string.Empty;
            CustomerAddress2 = string.Empty;
            CustomerCity = string.Empty;
            CustomerState = string.Empty;
            CustomerZip = string.Empty;
            CustomerPhone = string.Empty;
            CustomerWorkPhone = string.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            CommodityId = Guid.Empty;
            DisplayDate = string.Empty;
            TicketItemId = Guid.Empty;
            LineItemSequenceNumber = 0;
        }

        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        /// Nullable, unlike TicketDate, so a record may carry no close date.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string Oper { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime TicketDate { get; set; }

        /// <summary>
        /// A long number for the ticket, kept apart from the Guid TicketHeadId.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string HoldDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCompanyName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerLastName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerMiddleName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCity { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerPhone { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerWorkPhone { get; set; }

        /// <summary>
        /// Without DataMember this property is skipped by DataContractSerializer, so a receiver
        /// sees Guid.Empty here.
        /// </summary>
        public Guid YardId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string StatusDisplay { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// A string date kept next to the DateTime members; the class does not derive it from them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DisplayDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        [DataMember(IsRequired = true)]
        public int LineItemSequenceNumber { get; set; }
    }
}
