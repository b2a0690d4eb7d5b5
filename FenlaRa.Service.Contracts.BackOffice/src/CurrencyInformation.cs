/*
 * Carries a currency record and its conversion entries as WCF data contracts. A currency holds its
 * code, description, disabled flag and two lists, denominations and conversions. Each conversion
 * entry links two currencies by Guid with a decimal factor. Every member is marked required, so
 * DataContractSerializer rejects incoming data that omits any of them.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts;
using FenlaRa.Service;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CurrencyInformation
    {
        /// <summary>
        /// These defaults apply only to instances built in code, because DataContractSerializer
        /// does not run constructors when it deserializes, so received objects take the values in
        /// the message.
        /// </summary>
        public CurrencyInformation()
        {
            Id = Guid.NewGuid();
            Code = String.Empty;
            Description = String.Empty;
            IsDisabled = false;
            // Both lists start empty rather than null, so items can be added straight after
            // construction.
            Denominations = new List<DenominationInformation>();
            Conversions = new List<CurrencyConversionInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public List<DenominationInformation> Denominations { get; set; }

        [DataMember(IsRequired = true)]
        public List<CurrencyConversionInformation> Conversions{ get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        }
        [DataContract]
    public class CurrencyConversionInformation
    {
        public CurrencyConversionInformation()
        {
            Id = Guid.NewGuid();
            ConvertedCurrency = String.Empty;
            // Both currency links start as Guid.Empty and stay so until a caller assigns them,
            // while the entry's own Id is a freshly generated Guid.
            BaseCurrencyId = Guid.Empty;
            ConvertedCurrencyId = Guid.Empty;
            // The factor starts at 1 rather than the decimal default of 0.
            ConversionFactor = 1;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid BaseCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ConvertedCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ConversionFactor { get; set; }

        [DataMember(IsRequired = true)]
        public string ConvertedCurrency { get; set; }
	}
}
