using System.Runtime.Serialization;
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// The data contract for Frontend.Logic.Contract.BackOffice.CustomerSalesTax
    /// </summary>
    [DataContract]
    public class CustomerSalesTaxInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public CustomerSalesTaxInformation()
        {
            // Unlike the other contracts, Id starts as Guid.Empty while CustomerId gets a fresh
            // Guid. Both must be set by the caller before the record refers to real rows.
            Id = Guid.Empty;
            CustomerId = Guid.NewGuid();
            SalesTaxId = Guid.Empty;
            SalesTaxTypeId = Guid.Empty;
            IsTaxEligible = false;
            // OverrideTaxRate starts at zero, the same starting value as TaxPercent. Nothing in
            // this class decides when the override replaces the tax percent.
            OverrideTaxRate = decimal.Zero;
            // The summary for IsBuySide speaks of the sell side, but only the member name and its
            // bool type are certain here.
            IsBuySide = false;
            TaxPercent = decimal.Zero;
            TaxName = string.Empty;
            YardId = Guid.Empty;
            // Yard holds a display string, kept next to YardId. It starts empty so that it is
            // never null on the wire.
            Yard = string.Empty;
        }

        ///<summary>
        /// The Id representing CustomerSalesTax Head
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>
        /// The customer Id this sales tax
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        ///<summary>
        /// The sales tax id this sales tax
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid SalesTaxId { get; set; }

        ///<summary>
        /// Indicates whether this sales tax is Is Tax Eligible tax
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool IsTaxEligible { get; set; }

        ///<summary>
        /// The over ride tax rate
        ///</summary>
        [DataMember(IsRequired = true)]
        public decimal OverrideTaxRate { get; set; }

        ///<summary>
        /// Indicates whether this sales tax is sell side tax
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool IsBuySide { get; set; }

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
        /// The Information of the Yard
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Yard { get; set; }

        ///<summary>
        /// The Id of the Yard
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        ///<summary>
        /// The value of the field SalesTaxType object
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid SalesTaxTypeId { get; set; }
    }
}
