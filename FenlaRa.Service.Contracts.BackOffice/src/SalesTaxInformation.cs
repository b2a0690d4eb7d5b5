using System.Runtime.Serialization;
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// The data contract for Frontend.Logic.Contract.BackOffice.SalesTax
    /// </summary>
    [DataContract]
    public class SalesTaxInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public SalesTaxInformation()
        {
            // A new Guid gives each new tax its own key. TaxOnPreviousTaxId on other taxes can
            // point at this key.
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            PayTax = false;
            CollectTax = false;
            // Null means this tax is not stacked on another tax. A non-null value links to the Id
            // of the sales tax it is based on.
            TaxOnPreviousTaxId = null;
            TaxPercent = decimal.Zero;
            TaxName = string.Empty;
            // The GL account is nullable and starts as null. It is documented as used only by the
            // GL program.
            GlAccountUdlvId = null;
            // Guid.Empty leaves the tax without a type until one is assigned. It is still
            // serialized, because the member is required.
            SalesTaxTypeId = Guid.Empty;
        }

        ///<summary>
        /// The Id representing SalesTax Head
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>
        /// The yard id this sales tax belongs to
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        ///<summary>
        /// Indicates whether this sales tax is pay tax
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool PayTax { get; set; }

        ///<summary>
        /// Indicates whether this sales tax is collect tax
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool CollectTax { get; set; }

        ///<summary>
        /// The Id of the Sales Tax that this tax is based on
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid? TaxOnPreviousTaxId { get; set; }

        ///<summary>
        /// The tax percent value for this sales tax
        ///</summary>
        [DataMember(IsRequired = true)]
        public decimal TaxPercent { get; set; }

        ///<summary>
        /// The tax name
        ///</summary>
        [DataMember(IsRequired = true)]
        public string TaxName { get; set; }

        ///<summary>
        /// The id of the account that is used for the transaction of tax costs. Note: This field is only used by GL program!
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid? GlAccountUdlvId { get; set; }

        ///<summary>
        /// The value of the field SalesTaxType object
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid SalesTaxTypeId { get; set; }


        /// <summary>
        /// The Infomation of the Yard
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Yard { get; set; }

        ///<summary>
        /// The Account for the General Ledger in relation (Addictional)
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Account { get; set; }
    }
}
