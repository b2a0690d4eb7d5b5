/*
 * Defines three yard models in a chain. BasicYardInformation holds an id and a name,
 * YardInformation adds address, contact, company and status fields, and ExtendedYardInformation
 * adds nothing. Constructing any of them runs BasicYardInformation's constructor first, so id and
 * name are set before the derived constructor runs.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Yard
{

    /// <summary>
    /// Model capturing Basic Yard Information
    /// </summary>
    public class BasicYardInformation
    {
        public BasicYardInformation()
        {
            // Other models here default their ids to Guid.Empty, but this one gives each new
            // instance a fresh random id, so code that means to refer to an existing yard must
            // overwrite Id.
            Id = Guid.NewGuid();
            Name = string.Empty;
        }
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>
        /// The Id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        /// <value>
        /// The Name
        /// </value>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
    }

    /// <summary>
    /// Model capturing Extended Yard Information
    /// </summary>
    public class ExtendedYardInformation : YardInformation
    {
    }

    /// <summary>
    /// Model capturing Yard Information
    /// </summary>
    public class YardInformation : BasicYardInformation
    {
        /// <summary>
        /// Only Memo gets a starting value here; the other strings stay null and both flags start
        /// false.
        /// </summary>
        public YardInformation()
        {
            Memo = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Memo { get; set; }

        /// <summary>
        /// This is separate from the inherited Name, and nothing here copies one into the other.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string DealerIdentifier { get; set; }

        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string State { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        [DataMember(IsRequired = true)]
        public string Country { get; set; }

        [DataMember(IsRequired = true)]
        public string Phone { get; set; }

        [DataMember(IsRequired = true)]
        public string Fax { get; set; }

        [DataMember(IsRequired = true)]
        public string Division { get; set; }

        [DataMember(IsRequired = true)]
        public string CompanyIdentifier { get; set; }

        /// <summary>
        /// Nullable and left unset, so it starts as null rather than Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CompanyTypeUdlvId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumberPrefix { get; set; }

        [DataMember(IsRequired = true)]
        public string FederalTaxIdNumber { get; set; }

        [DataMember(IsRequired = true)]
        public bool Headquarters { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
    }
}
