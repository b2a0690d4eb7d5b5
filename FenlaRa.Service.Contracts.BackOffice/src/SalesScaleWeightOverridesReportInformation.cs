using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Report row. Every member is IsRequired, so DataContractSerializer throws a
    /// SerializationException when any of them is missing from incoming data.
    /// </summary>
    [DataContract]
    public class SalesScaleWeightOverridesReportInformation
    {
        /// <summary>
        /// The serializer does not run this constructor, so these defaults hold only for rows built
        /// in code, not for received ones.
        /// </summary>
        public SalesScaleWeightOverridesReportInformation()
        {
            ShipmentHeadId = Guid.Empty;
            Company = string.Empty;
            // Taken once at construction from DateHelper.Now().
            DateCreated = DateHelper.Now();
            // Weights are decimal, so a value such as 1250.5 keeps its exact digits.
            GrossWeight = 0M;
            Name = string.Empty;
            Operator = string.Empty;
            PrintDescription = string.Empty;
            ScaleGrossWeight = 0M;
            ScaleTareWeight = 0M;
            Source = string.Empty;
            TareWeight = 0M;
            // ShipmentNumberDisplay is a separate string, not derived from ShipmentNumber here, so
            // changing one leaves the other as it was.
            ShipmentNumber = 0;
            ShipmentNumberDisplay = string.Empty;
            ContractNumber = 0;
            // Unlike ContractNumber, which defaults to 0, this is nullable and starts null, so "no
            // pack list" differs from number 0.
            PackListNumber = null;
            BookingNumber = string.Empty;
            // The Status text and the ShipmentStatus number are set apart. Neither is computed
            // from the other.
            Status = string.Empty;
            ShipmentStatus = 0;
            YardId = Guid.Empty;
            YardName = string.Empty;
        }

        #region Properties

        /// <summary>Gets or sets the ShipmentHeadId.</summary>
        /// <value>The ShipmentHeadId value.</value>
        [DataMember(IsRequired = true)]
        public Guid ShipmentHeadId { get; set; }

        /// <summary>Gets or sets the Company.</summary>
        /// <value>The Company value.</value>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>Gets or sets the DateCreated.</summary>
        /// <value>The DateCreated value.</value>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>Gets or sets the GrossWeight.</summary>
        /// <value>The GrossWeight value.</value>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>Gets or sets the Name.</summary>
        /// <value>The Name value.</value>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>Gets or sets the Operator.</summary>
        /// <value>The Operator value.</value>
        [DataMember(IsRequired = true)]
        public string Operator { get; set; }

        /// <summary>Gets or sets the PrintDescription.</summary>
        /// <value>The PrintDescription value.</value>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>Gets or sets the ScaleGrossWeight.</summary>
        /// <value>The ScaleGrossWeight value.</value>
        [DataMember(IsRequired = true)]
        public decimal ScaleGrossWeight { get; set; }

        /// <summary>Gets or sets the ScaleTareWeight.</summary>
        /// <value>The ScaleTareWeight value.</value>
        [DataMember(IsRequired = true)]
        public decimal ScaleTareWeight { get; set; }

        /// <summary>Gets or sets the Source.</summary>
        /// <value>The Source value.</value>
        [DataMember(IsRequired = true)]
        public string Source { get; set; }

        /// <summary>Gets or sets the TareWeight.</summary>
        /// <value>The TareWeight value.</value>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>Gets or sets the ShipmentNumber.</summary>
        /// <value>The ShipmentNumber value.</value>
        [DataMember(IsRequired = true)]
        public long ShipmentNumber { get; set; }

        /// <summary>Gets or sets the ContractNumber.</summary>
        /// <value>The ContractNumber value.</value>
        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        /// <summary>Gets or sets the PackListNumber.</summary>
        /// <value>The PackListNumber value.</value>
        [DataMember(IsRequired = true)]
        public long? PackListNumber { get; set; }

        /// <summary>Gets or sets the BookingNumber.</summary>
        /// <value>The BookingNumber value.</value>
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        /// <summary>Gets or sets the ShipmentNumberDisplay.</summary>
        /// <value>The ShipmentNumberDisplay value.</value>
        [DataMember(IsRequired = true)]
        public string ShipmentNumberDisplay { get; set; }

        [DataMember(IsRequired = true)]
        public string Status { get; set; }

        [DataMember(IsRequired = true)]
        public int ShipmentStatus { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        #endregion
    }
}
