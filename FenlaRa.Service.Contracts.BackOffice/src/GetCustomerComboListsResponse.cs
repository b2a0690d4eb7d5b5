/*
 * Gathers many lookup lists for customer data into one response. These cover identification and
 * personal attributes, accounts and managers, payment and billing terms, brokers, buy and sell
 * special prices, address and contact types, vehicle attributes, receivable accounts, tax data and
 * yards. Most lists hold UserDefinedListValueQuickInformation entries. Reward levels are bare
 * ints, and special prices, vehicle makes and models, sales taxes, sales tax types and yards use
 * their own types. The constructor creates every list empty, and every list is a required member,
 * so a default response already serializes a complete, empty set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomerComboListsResponse : BaseResponse
    {
        /// <summary>
        /// Each of the 26 lists is created here. A list left out would be null on a response built
        /// in code and, being required, would be written as a nil element that every reader of the
        /// message would then have to handle.
        /// </summary>
        public GetCustomerComboListsResponse()
        {
            IdTypes = new List<UserDefinedListValueQuickInformation>();
            Genders = new List<UserDefinedListValueQuickInformation>();
            Races = new List<UserDefinedListValueQuickInformation>();
            HairColors = new List<UserDefinedListValueQuickInformation>();
            EyeColors = new List<UserDefinedListValueQuickInformation>();
            CustomerIndustry = new List<UserDefinedListValueQuickInformation>();
            Accounts = new List<UserDefinedListValueQuickInformation>();
            AccountManagers = new List<UserDefinedListValueQuickInformation>();
            PaymentTerms = new List<UserDefinedListValueQuickInformation>();
            RewardLevelList = new List<int>();
            BuySpecialPrices = new List<SpecialPriceListInformation>();
            BillingTerms = new List<UserDefinedListValueQuickInformation>();
            Brokers = new List<UserDefinedListValueQuickInformation>();
            SellSpecialPrices = new List<SpecialPriceListInformation>();
            AddressTypes = new List<UserDefinedListValueQuickInformation>();
            ContactRoles = new List<UserDefinedListValueQuickInformation>();
            ContactTypes = new List<UserDefinedListValueQuickInformation>();
            VehicleColors = new List<UserDefinedListValueQuickInformation>();
            VehicleMakes = new List<VehicleMakeInformation>();
            VehicleModels = new List<VehicleModelInformation>();
            VehicleBodyStyles = new List<UserDefinedListValueQuickInformation>();
            ReceivableAccounts = new List<UserDefinedListValueQuickInformation>();
            SalesTaxList = new List<SalesTaxInformation>();
            SalesTaxTypeList = new List<SalesTaxTypeInformation>();
            TaxCodeList = new List<UserDefinedListValueQuickInformation>();
            YardList = new List<YardListInformation>();
        }

        /// <summary>
        /// With no Order set, DataContractSerializer writes these members in alphabetical order
        /// rather than declaration order. It also uses each property name as the element name, so
        /// renaming a list changes the message.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> IdTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> Genders { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> Races { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> HairColors { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> EyeColors { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> CustomerIndustry { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> Accounts { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> AccountManagers { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> PaymentTerms { get; set; }

        /// <summary>
        /// Reward levels are sent as bare ints rather than lookup entries, so no display text
        /// travels with each level.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<int> RewardLevelList { get; set; }

        /// <summary>
        /// Buy and sell special prices share one element type and are told apart only by which list
        /// holds them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<SpecialPriceListInformation> BuySpecialPrices { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> BillingTerms { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> Brokers { get; set; }

        [DataMember(IsRequired = true)]
        public List<SpecialPriceListInformation> SellSpecialPrices { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> AddressTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> ContactRoles { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> ContactTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> VehicleColors { get; set; }

        /// <summary>
        /// Vehicle makes and models use their own entry types, unlike the generic lookup entries in
        /// the neighbouring vehicle color and body style lists.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<VehicleMakeInformation> VehicleMakes { get; set; }

        [DataMember(IsRequired = true)]
        public List<VehicleModelInformation> VehicleModels { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> VehicleBodyStyles { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> ReceivableAccounts { get; set; }

        /// <summary>
        /// Sales taxes and sales tax types travel as two separate lists, and nothing in this
        /// response links one to the other.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<SalesTaxInformation> SalesTaxList { get; set; }

        [DataMember(IsRequired = true)]
        public List<SalesTaxTypeInformation> SalesTaxTypeList { get; set; }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> TaxCodeList { get; set; }

        /// <summary>
        /// Yards come as YardListInformation rows, a separate type from the lookup entries above.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }
    }
}
