using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// The data contract for Frontend.Logic.Contract.BackOffice.SalesTaxType
    /// </summary>
    [DataContract]
    public class SalesTaxTypeInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public SalesTaxTypeInformation()
        {
            // RelatedTaxes starts as null rather than an empty list. Callers must check for null
            // before they iterate over it.
            Id = Guid.NewGuid();
            Name = string.Empty;
            Description = string.Empty;
            RelatedTaxes = null;
        }

        ///<summary>
        /// The Id representing SalesTaxType Head
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>
        /// The sales tax type name
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        ///<summary>
        /// The description
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        ///<summary>
        /// The collection of sales taxes
        ///</summary>
        [DataMember(IsRequired = true)]
        public List<SalesTaxInformation> RelatedTaxes { get; set; }
    }
}
