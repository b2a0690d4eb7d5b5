/*
 * Request contract that sends a whole customer record in one call: the CustomerInformation itself
 * plus lists of addresses, contacts, contact numbers, vehicles, buy and sell special prices, sales
 * tax entries and certificates. It derives from SessionUpdateRequest, as
 * GetTransferPackingListRequest does.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCustomerRequest : SessionUpdateRequest
    {
        public SaveCustomerRequest()
        {
            // Every member gets a new object or an empty list here, so code assembling a request
            // can add to any list without null checks.
            Customer = new CustomerInformation();
            Addresses = new List<CustomerAddressInformation>();
            Contacts = new List<ContactInformation>();
            ContactNumbers = new List<ContactNumberInformation>();
            Vehicles = new List<VehicleInformation>();
            // BuySpecialPrices and SellSpecialPrices share the element type
            // CustomerSpecialPriceListInformation, so only the list an entry is placed in tells
            // the two kinds apart.
            BuySpecialPrices = new List<CustomerSpecialPriceListInformation>();
            SellSpecialPrices = new List<CustomerSpecialPriceListInformation>();
            CustomerSalesTaxList = new List<CustomerSalesTaxInformation>();
            Certificates = new List<CertificateShortListInformation>();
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

        [DataMember(IsRequired = true)]
        public List<CustomerSpecialPriceListInformation> BuySpecialPrices { get; set; }

        [DataMember(IsRequired = true)]
        public List<CustomerSpecialPriceListInformation> SellSpecialPrices { get; set; }

        [DataMember(IsRequired = true)]
        public List<CustomerSalesTaxInformation> CustomerSalesTaxList { get; set; }

        [DataMember(IsRequired = true)]
        public List<CertificateShortListInformation> Certificates { get; set; }
    }
}
