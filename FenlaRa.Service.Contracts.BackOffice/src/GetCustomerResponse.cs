/*
 * Response assembling a full customer record: a CustomerInformation plus eight lists covering
 * addresses, contacts, contact numbers, vehicles, buy and sell special prices, sales taxes and
 * approval lists. The constructor fills every member with an empty object or list, so code
 * populating the response can call Add without null checks.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCustomerResponse : BaseResponse
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor when reading a message, so the
        /// empty defaults hold only for instances built in code.
        /// </summary>
        public GetCustomerResponse()
        {
            Customer = new CustomerInformation();
            Addresses = new List<CustomerAddressInformation>();
            Contacts = new List<ContactInformation>();
            ContactNumbers = new List<ContactNumberInformation>();
            Vehicles = new List<VehicleInformation>();
            BuySpecialPrices = new List<CustomerSpecialPriceListInformation>();
            SellSpecialPrices = new List<CustomerSpecialPriceListInformation>();
            CustomerTaxList = new List<CustomerSalesTaxInformation>();
            AssignedApprovalLists = new List<ApprovalListInformation>();
        }

        [DataMember(IsRequired = true)]
        public CustomerInformation Customer { get; set; }

        [DataMember(IsRequired = true)]
        public List<CustomerAddressInformation> Addresses { get; set; }

        [DataMember(IsRequired = true)]
        public List<ContactInformation> Contacts { get; set; }

        [DataMember(IsRequired = true)]
        public List<ContactNumberInformation> ContactNumbers { get; set; }

        [DataMember(IsRequired = true)]
        public List<VehicleInformation> Vehicles { get; set; }

        /// <summary>
        /// BuySpecialPrices and SellSpecialPrices share one element type and differ only in which
        /// list an item is placed in.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CustomerSpecialPriceListInformation> BuySpecialPrices { get; set; }

        [DataMember(IsRequired = true)]
        public List<CustomerSpecialPriceListInformation> SellSpecialPrices { get; set; }

        [DataMember(IsRequired = true)]
        public List<CustomerSalesTaxInformation> CustomerTaxList { get; set; }

        [DataMember(IsRequired = true)]
        public List<ApprovalListInformation> AssignedApprovalLists { get; set; }
    }
}
