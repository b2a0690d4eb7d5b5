using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    /// <summary>
    /// One line of the voided tickets report.
    /// </summary>
    [DataContract]
    public class VoidedTicketsReportInformation
    {

        public VoidedTicketsReportInformation()
        {
            AmountDue = 0.0m;
            Code = String.Empty;
            Commodity = String.Empty;
            Company = String.Empty;
            // DateCreated is a non-nullable DateTime that defaults to today, while VoidedDate
            // starts null. A row with a null VoidedDate has no recorded void time.
            DateCreated = DateTime.Today;
            GrossWeight = 0.0m;
            // GrossDefUnit and PriceDefUnit hold the gross weight and price restated in
            // DefaultUnit, next to the scale-unit values GrossWeight and Price. The two pairs are
            // only comparable once their units are known.
            GrossDefUnit = 0.0m;
            Oper = String.Empty;
            PaidAmount = 0.0m;
            Price = 0.0m;
            PriceDefUnit = 0.0m;
            ScaleUnit = String.Empty;
            ExtendedAmount = 0.0m;
            VoidedDate = null;
            // Zero is used as the "no ticket" value for TicketNumber, and Guid.Empty as the "no
            // yard" value for YardID.
            TicketNumber = 0;
            UnitOfMeasure = String.Empty;
            TareWeight = 0.0m;
            YardID = Guid.Empty;
            YardName = String.Empty;
            DefaultUnit = String.Empty;
        }

        /// <summary>
        /// Gets or sets the AmountDue.
        /// </summary>
        /// <value>
        /// The AmountDue.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }

        /// <summary>
        /// Gets or sets the Commodity.
        /// </summary>
        /// <value>
        /// The Commodity.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }

        /// <summary>
        /// Gets or sets the Code (Commodity Code).
        /// </summary>
        /// <value>
        /// The Code.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Code { get; set; }


        /// <summary>
        /// Gets or sets the Company.
        /// </summary>
        /// <value>
        /// The Company.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the DateCreated.
        /// </summary>
        /// <value>
        /// The DateCreated.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }


        /// <summary>
        /// Gets or sets the GrossWeight.
        /// </summary>
        /// <value>
        /// The GrossWeight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the GrossDefUnit.
        /// </summary>
        /// <value>
        /// The GrossDefUnit.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal GrossDefUnit { get; set; }


        /// <summary>
        /// Gets or sets the Oper.
        /// </summary>
        /// <value>
        /// The Oper.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Oper { get; set; }

        /// <summary>
        /// Gets or sets the PaidAmount.
        /// </summary>
        /// <value>
        /// The PaidAmount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }

        /// <summary>
        /// Gets or sets the Price.
        /// </summary>
        /// <value>
        /// The Price.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the PriceDefUnit.
        /// </summary>
        /// <value>
        /// The PriceDefUnit
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal PriceDefUnit { get; set; }

        /// <summary>
        /// Gets or sets the ScaleUnit.
        /// </summary>
        /// <value>
        /// The ScaleUnit.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }


        /// <summary>
        /// Gets or sets the ExtendedAmount.
        /// </summary>
        /// <value>
        /// The ExtendedAmount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets the voided date.
        /// </summary>
        /// <value>
        /// The voided date.
        /// </value>
        [DataMember(IsRequired = true)]
        public DateTime? VoidedDate { get; set; }

        /// <summary>
        /// Gets or sets the TicketNumber.
        /// </summary>
        /// <value>
        /// The TicketNumber.
        /// </value>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the UnitOfMeasure.
        /// </summary>
        /// <value>
        /// The UnitOfMeasure.
        /// </value>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }


        /// <summary>
        /// Gets or sets the TareWeight.
        /// </summary>
        /// <value>
        /// The TareWeight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// Gets or sets the YardID.
        /// </summary>
        /// <value>
        /// The YardID.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid YardID { get; set; }

        /// <summary>
        /// Gets or sets the YardName.
        /// </summary>
        /// <value>
        /// The YardName.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the DefaultUnit.
        /// </summary>
        /// <value>
        /// The DefaultUnit.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DefaultUnit { get; set; }
        
    }
}
