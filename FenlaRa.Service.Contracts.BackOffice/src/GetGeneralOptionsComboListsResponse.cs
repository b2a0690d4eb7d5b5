/*
 * Reply that bundles nine lookup lists for general options into one message. Languages holds
 * LanguageInformation, and the other eight hold UserDefinedListValueQuickInformation. The
 * constructor creates every list empty, so a fresh reply holds no null lists and callers can add
 * items directly.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetGeneralOptionsComboListsResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetGeneralOptionsComboListsResponse()
            : base()
        {
            // Languages is the only list here with its own item type. Every other list shares
            // UserDefinedListValueQuickInformation, the same type the commodity combo-lists reply
            // uses for most of its lists.
            Languages = new List<LanguageInformation>();
            Tiers = new List<UserDefinedListValueQuickInformation>();
            Scales = new List<UserDefinedListValueQuickInformation>();
            PaymentMethods = new List<UserDefinedListValueQuickInformation>();
            CoinDispensers = new List<UserDefinedListValueQuickInformation>();
            PaymentBalanceOptions = new List<UserDefinedListValueQuickInformation>();
            CurrencyTypes = new List<UserDefinedListValueQuickInformation>();
            GeneralLedgerAccounts = new List<UserDefinedListValueQuickInformation>();
            TaxAccountCollection = new List<UserDefinedListValueQuickInformation>();
        }

        /// <summary>
        /// The properties are declared in alphabetical order except TaxAccountCollection, which
        /// comes last. The constructor sets each list separately, so the declaration order has no
        /// effect on setup.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> CoinDispensers { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> CurrencyTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> GeneralLedgerAccounts { get; set; }

        [DataMember(IsRequired = true)]
        public List<LanguageInformation> Languages { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> PaymentBalanceOptions { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> PaymentMethods { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> Scales { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> Tiers { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> TaxAccountCollection { get; set; }
    }
}
